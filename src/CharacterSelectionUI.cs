/*
 * Adds nothing to BasicScreenUI: Show and Hide only toggle its GameObject.
 */
using UnityEngine;

public class CharacterSelectionUI : BasicScreenUI
{
}
