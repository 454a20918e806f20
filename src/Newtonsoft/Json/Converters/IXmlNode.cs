namespace Newtonsoft.Json.Converters
{
    /// <summary>
    /// Base of the XML node wrappers; the package keeps its own internal.
    /// </summary>
    internal interface IXmlNode
    {
    }
}
