namespace DrawTools
{
    /// <summary>
    /// Handler type taking the scale combo box event arguments.
    /// </summary>
    public delegate void SacaleComboxEventHandler(SacaleComboxEventArgrs e);

    public class SacaleComboxEventArgrs : System.EventArgs
    {
        public SacaleComboxEventArgrs(string s) { }
    }
}
