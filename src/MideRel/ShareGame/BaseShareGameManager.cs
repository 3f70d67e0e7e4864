namespace MideRel.ShareGame
{
    /// <summary>
    /// Base of the platform share managers: ShareGame hands the title and text to the platform's
    /// own sharing and tells whether it succeeded.
    /// </summary>
    public abstract class BaseShareGameManager
    {
        public bool ShareGame(string title, string text)
        {
            return ShareGameInternal(title, text);
        }

        protected abstract bool ShareGameInternal(string title, string text);
    }
}
