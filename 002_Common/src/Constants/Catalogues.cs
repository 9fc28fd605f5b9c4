/*
 * String constants naming catalogues, so callers share one spelling of each name instead of
 * repeating the literal.
 */
namespace Common.Constants
{
	public class Catalogues
	{
        public const string Leistungen = "Leistungen";
        public const string WiegeLeistungen = "WiegeLeistungen";
        public const string Container = "Container";
        public const string ContainerTyp = "ContainerTyp";
        public const string Stornogrund = "Stornogrund";
		public const string Entsorger = "disposal";
	}
}
