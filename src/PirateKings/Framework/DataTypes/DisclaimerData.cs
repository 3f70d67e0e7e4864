/*
 * Mutable holder pairing a disclaimer message with its display time and size text.
 */
namespace PirateKings.Framework.DataTypes
{
  public class DisclaimerData
  {
    public string Message { get; set; }
    public float DisclaimerDisplayTime { get; set; }
    public string SizeInMb { get; set; }
  }
}
