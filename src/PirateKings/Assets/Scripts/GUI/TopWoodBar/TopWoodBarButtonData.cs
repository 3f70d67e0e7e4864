namespace PirateKings.Assets.Scripts.GUI.TopWoodBar
{
    /// <summary>
    /// One of a content's two wood bar buttons: its text and whether it starts pressed.
    /// </summary>
    public class TopWoodBarButtonData
    {
        public string Text { get; set; }
        public bool IsPressed { get; set; }
    }
}
