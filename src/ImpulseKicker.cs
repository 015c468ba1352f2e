/*
 * One second after Start, gives the rigidbody a single large upward and backward push plus a spin.
 */
using System;
using UnityEngine;

[Serializable]
public class ImpulseKicker : MonoBehaviour
{
	public virtual void Start()
	{
		Invoke("PushIt", 1);
	}
	
	public virtual void Update()
	{
	}
	
	public virtual void PushIt()
	{
		rigidbody.AddForce(new Vector3(0, 12800000, -13900000));
		rigidbody.AddTorque(new Vector3(UnityEngine.Random.Range(-1, -1), UnityEngine.Random.Range(-1, -1), UnityEngine.Random.Range(-1, -1)) * 1000000);
	}
}
