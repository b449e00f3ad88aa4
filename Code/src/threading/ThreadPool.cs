/*
 * ThreadPool here declares only an empty constructor, no behavior.
 */
namespace Code.threading
{
    class ThreadPool
    {
        public ThreadPool()
        {
        }
    }
}
