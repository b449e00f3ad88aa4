/*
 * Handler signatures pairing a sender with meeting-info or custom event arguments.
 */
namespace Code.DataInfo
{
    public delegate void MeetInfoEventHandler(object sender, MeetInfoEventArgs me);
    public delegate void MyEventHandler(object sender, MyEventArgs e);
}
