/// <summary>
/// A furniture entry that saves its material path, with a name, an unlock level and a mark flag.
/// </summary>
public class FurnitureMetialData : FurnitureData
{
    public string furniture_name;
    public string furniture_material;
    public int furniture_unlocklevel;
    public bool furniture_is_mark;

    protected override string FurniturePath
    {
        get { return furniture_material; }
    }
}
