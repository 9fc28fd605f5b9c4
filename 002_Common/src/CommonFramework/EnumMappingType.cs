/*
 * Mapping kinds: values 0 to 3 run without gaps, then AVALMatching jumps to 10.
 */
namespace CommonFramework
{
  public enum EnumMappingType
  {
    Adresse = 0,
    Leistung = 1,
    BehaelterLeistung = 2,
    Vertrag = 3,
    AVALMatching = 10
  }
}
