namespace CompilerGenerated {
    [System.Serializable]
    internal sealed class WindowFunctionAdapter {
        protected bs callable;
        public WindowFunctionAdapter(bs from) {
            this.callable = from;
        }
        public void Invoke(int windowID) {
            callable.Invoke();
        }
        public static UnityEngine.GUI.WindowFunction Adapt(bs from) {
            return new UnityEngine.GUI.WindowFunction(new WindowFunctionAdapter(from).Invoke);
        }
    }
}
