/*
 * Lets a parameterless Callable serve as a GUI.WindowFunction: Adapt wraps it, and Invoke drops
 * the window id it is passed.
 */
namespace CompilerGenerated {
    [System.Serializable]
    internal sealed class WindowFunctionAdapter {
        private Callable callable;
        public WindowFunctionAdapter(Callable from) {
            this.callable = from;
        }
        public void Invoke(int windowID) {
            callable.Invoke();
        }
        public static UnityEngine.GUI.WindowFunction Adapt(Callable from) {
            return new UnityEngine.GUI.WindowFunction(new WindowFunctionAdapter(from).Invoke);
        }
    }
}
