/*
 * Enumerations for a button's drawn state, the events a button can raise and the status a button
 * shows.
 */
namespace Code.DataInfo
{
    public enum ApplyButtonMode
    {
        Normal,
        Hover,
        Pressed,
        /// <summary>
        /// Hot and Click reuse the values of Hover and Pressed, so Dis takes the value after
        /// Pressed, which is 3.
        /// </summary>
        Hot = Hover,
        Click = Pressed,
        Dis
    };

    public enum ButtonEventEnums
    {
        StartVote,
        EndVote,
        ExitVote,
        StartXuanju,
        EndXuanju,
        ExitXuanju,
        StartPingji,
        EndPingji,
        ExitPingji,
        StartSign,
        EndSign
    };

    public enum ButtonStatusEnums
    {
        Sign,
        Vote,
        Xuanju,
        Pingji,
        Shadow
    };
}
