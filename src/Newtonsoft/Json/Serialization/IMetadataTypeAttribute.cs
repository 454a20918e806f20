/*
 * Internal contract exposing a System.Type through its MetadataClassType property.
 */
namespace Newtonsoft.Json.Serialization
{
  internal interface IMetadataTypeAttribute
  {
    System.Type MetadataClassType { get; }
  }
}
