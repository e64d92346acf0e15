/// <summary>
/// What the click controller asks of the canvas.
/// </summary>
public interface ICanvas
{
    void CloseCurrentPanel();
    void OpenPanel(Panels panel);
    void ClosePanel(Panels panel);
    void ActionMenuClick();
    void SpinRoulette();
    void OpenPresent();
    void SetMute();
}
