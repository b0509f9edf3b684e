public enum LanguageCode
{
    /// <summary>
    /// English is the only language code defined.
    /// </summary>
    EN
}
