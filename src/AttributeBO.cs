/*
 * Plain data class holding two public float speeds, walk and run.
 */
using UnityEngine;

public class AttributeBO {
	public float walkSpeed;
	public float runSpeed;
}
