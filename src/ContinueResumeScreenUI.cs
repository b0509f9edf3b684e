using UnityEngine;

public class ContinueResumeScreenUI : BasicScreenUI
{
}
