/// <summary>
/// A furniture entry whose saved choice is the object path in furniture_gameobj.
/// </summary>
public class FurnitureGameObjectData : FurnitureData
{
    public string furniture_gameobj;

    protected override string FurniturePath
    {
        get { return furniture_gameobj; }
    }
}
