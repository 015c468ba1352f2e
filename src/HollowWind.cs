/*
 * While any collider stays in this trigger, pushes the assigned player along this object's up
 * axis, whichever collider it is.
 */
using System;
using UnityEngine;

[System.Serializable]
public class HollowWind : MonoBehaviour
{
	public GameObject playerObject;

	public virtual void Start (){}
	public virtual void Update (){}
	public virtual void OnTriggerStay (Collider other){
		playerObject.rigidbody.AddForce(transform.up*60*Time.deltaTime);
	}
}
