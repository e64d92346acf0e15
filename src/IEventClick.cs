/// <summary>
/// Marks the controller that receives the UI button clicks.
/// </summary>
public interface IEventClick
{
}
