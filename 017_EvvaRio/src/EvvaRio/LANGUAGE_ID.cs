namespace EvvaRio
{
   /// <summary>
   /// Languages the host can switch the ribbon to (UpdateLanguage).
   /// </summary>
   public enum LANGUAGE_ID
   {
      ENGLISH_USA,
      ITALIAN_ITALY,
      SPANISH_SPAIN,
      SPANISH_BR,
      FRENCH_FRANCE,
      RUSSIAN,
      CHINESE,
      GERMAN_GERMANY
   }
}
