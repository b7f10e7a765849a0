/*
 * While the base layer is in Idle, counts Next down each frame, then sets ActualAnim to a random
 * clip; any other state resets ActualAnim to 0.
 */
using UnityEngine;

public class ButterFly : MonoBehaviour
{
	protected Animator animator;
	public float Next=3f;
	// Use this for initialization
	void Start ()
	{
		animator = GetComponent<Animator>();
	}
	
	// Update is called once per frame
	void Update ()
	{
        if (animator.GetCurrentAnimatorStateInfo(0).nameHash == Animator.StringToHash("Base.Idle"))
        {
            Next -= Time.deltaTime;
            if (Next < 0)
            {
                // Integer Range excludes the maximum, giving 1 to 4, and the timer restarts at a
                // whole 3 to 9 seconds.
                animator.SetInteger("ActualAnim", Random.Range(1,5));
                Next = Random.Range(3, 10);
            }
        }
        else
        {
            animator.SetInteger("ActualAnim", 0);
        }
	}
}
