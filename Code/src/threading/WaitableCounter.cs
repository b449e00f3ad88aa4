/*
 * WaitableCounter declares only an empty constructor and no state.
 */
namespace Code.threading
{
    class WaitableCounter
    {
        public WaitableCounter()
        {
        }
    }
}
