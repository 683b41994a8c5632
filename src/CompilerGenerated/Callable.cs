namespace CompilerGenerated {
    /// <summary>
    /// A callable with no argument and no result, adapted to a GUI window function by
    /// WindowFunctionAdapter.
    /// </summary>
    public delegate void Callable();
}
