/*
 * Runs a parameterless function on a dedicated thread created in the constructor, then hands its
 * return value to the optional callback on that same thread. Nothing runs until Start is called.
 * Abort stops the thread and reports null to the callback from the caller's thread; T is limited
 * to reference types so null is a valid value.
 */
namespace galvotor.Library.Threading
{
    using System.Threading;

    public class ThreadedExecuter<T> where T : class
    {
        private CallBackDelegate callback;
        private MethodDelegate method;
        private Thread thread;

        public ThreadedExecuter(MethodDelegate method, CallBackDelegate callback)
        {
            this.method = method;
            this.callback = callback;
            this.thread = new Thread(new ThreadStart(this.executeMethod));
        }

        public void Start()
        {
            this.thread.Start();
        }

        public void Abort()
        {
            this.thread.Abort();
            if (this.callback != null)
            {
                this.callback(null);
            }
        }

        private void executeMethod()
        {
            T arg = this.method();
            if (this.callback != null)
            {
                this.callback(arg);
            }
        }

        public delegate void CallBackDelegate(T returnValue);

        public delegate T MethodDelegate();
    }
}
