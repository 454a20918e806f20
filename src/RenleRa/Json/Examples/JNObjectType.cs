/*
 * Two-member enum; BaseClass is 0 and SubClass is 1 by default.
 */
namespace RenleRa.Json.Examples
{
  public enum JNObjectType
  {
    BaseClass,
    SubClass
  }
}
