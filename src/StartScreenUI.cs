using UnityEngine;

public class StartScreenUI : BasicScreenUI
{
}
