/*
 * Declares the handler shape receiving a sender and ValidationEventArgs.
 */
using Newtonsoft.Json.Schema;

namespace Newtonsoft.Json.Schema
{
    public delegate void ValidationEventHandler(object sender, ValidationEventArgs e);
}
