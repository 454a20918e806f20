namespace Newtonsoft.Json.Serialization
{
    /// <summary>
    /// Generic delegate with zero, one or two arguments.
    /// </summary>
    /// <param name="args">The arguments to call the delegate with.</param>
    /// <returns>The result from the delegate.</returns>
    public delegate object ObjectConstructor<T>(params object[] args);
}
