/// <summary>
/// Highlight names sent through LudoMatchController.SetHightLight; None asks for no highlight.
/// </summary>
public enum HighLightAnim
{
    None
}
