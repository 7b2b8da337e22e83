/*
 * Picks walking and running speeds for a game object by looking for an animal word in its name,
 * and returns them in a new AttributeBO.
 */
using UnityEngine;

public class AttributeManager : MonoBehaviour
{
		
		public AttributeBO setAtrributes(GameObject obj)
		{
				// A new object is built on each call, so callers never share one. If no listed
				// word is in the name, both speeds keep the values AttributeBO starts with.
				AttributeBO temp=new AttributeBO();
				// The checks are case-sensitive substring tests, run in this order, and the first
				// hit wins. A name containing both "Deer" and "Stag" gets the Deer speeds, 0.5 and
				// 0.9.
				if (obj.name.Contains ("Velociraptor")) {
						temp.walkSpeed=4f;
						temp.runSpeed=6.15f;
				}
				else if (obj.name.Contains ("Lion")) {
						temp.walkSpeed=1.6f;
						temp.runSpeed=4.5f;
				}
				else if (obj.name.Contains ("Bear")) {
						temp.walkSpeed=1.3f;
						temp.runSpeed=5.5f;
				}
		   else if (obj.name.Contains ("Elephant")) {
						temp.walkSpeed=1.2f;
						temp.runSpeed=5.5f;
				}
	 	 	 else if (obj.name.Contains ("Rhino")) {
						temp.walkSpeed=1f;
						temp.runSpeed=6f;
				}
	  	 else if (obj.name.Contains ("Fox")) {
						temp.walkSpeed=1.6f;
						temp.runSpeed=6f;
				}
	  	 else if (obj.name.Contains ("Buffalo")) {
						temp.walkSpeed=1.1f;
						temp.runSpeed=4f;
				}
	   else if (obj.name.Contains ("Wolf")) {
						temp.walkSpeed=1.9f;
						temp.runSpeed=6.25f;
				}
	   else if (obj.name.Contains ("Deer")) {
						temp.walkSpeed=0.5f;
						temp.runSpeed=0.9f;
				}
	     else if (obj.name.Contains ("Stag")) {
						temp.walkSpeed=0.55f;
						temp.runSpeed=0.9f;
				}
       		  else if (obj.name.Contains ("Goat")) {
						temp.walkSpeed=0.45f;
						temp.runSpeed=0.9f;
				}
     else if (obj.name.Contains ("Sheep")) {
						temp.walkSpeed=0.45f;
						temp.runSpeed=0.9f;
				}
     else if (obj.name.Contains ("Hare")) {
						temp.walkSpeed=0.3f;
						temp.runSpeed=0.4f;
				}
	     else if (obj.name.Contains ("Zebra")) {
						temp.walkSpeed=0.6f;
						temp.runSpeed=1f;
				}
		   return temp;
		}
}
