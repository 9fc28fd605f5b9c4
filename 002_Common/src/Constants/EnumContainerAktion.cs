namespace Common.Constants
{
    /// <summary>
    /// The inline strings give the text each action is written as; value and order must stay fixed
    /// because the text conversion depends on them.
    /// </summary>
    public enum EnumContainerAktion
    {
        //Reihenfolge darf nicht geändert werden
        // ist in ToString() umzusetzen
        Stellen = 0,            //"stellen"
        Abholen = 1,            //"abholen",
        Tauschen = 2,           //"tauschen",
        Leeren = 3,             //"leeren",
        Bestand = 4,            //"bestand"
        Umleeren = 5,           //"Umleeren",
        UmleerenEntsorgen = 6,   //"UmleerenEntsorgen",
        Direktbeladung = 7,     //"Direktbeladung"
        /// <summary>
        /// NotDefined is 99, outside the 0 to 7 range of the real actions.
        /// </summary>
        NotDefined = 99
    }
}
