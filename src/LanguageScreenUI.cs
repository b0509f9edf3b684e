using UnityEngine;

public class LanguageScreenUI : BasicScreenUI
{
}
