/// <summary>
/// The board built as a mesh: it finds and removes bubbles as MoveRotateControl does.
/// </summary>
public class CreateMesh : MoveRotateControl
{
}
