/*
 * Each Click flips the animator's boom bool from its current value.
 */
using UnityEngine;

public class OpenBonuses : MonoBehaviour
{
    public Animator animator;

    public void Click()
    {
        animator.SetBool("boom", !animator.GetBool("boom"));
    }
}
