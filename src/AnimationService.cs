/*
 * Holds a public Animator reference; attaching it also requires an Animator.
 */
using UnityEngine;

[RequireComponent(typeof(Animator))]
class AnimationService : MonoBehaviour
{
    public Animator animator;
}
