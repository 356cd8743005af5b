/*
 * Each answer flips the shared lamp flag and shows or hides the light and lamp mesh to match.
 */
using System;
using UnityEngine;

[Serializable]
public class lampTurn : MonoBehaviour
{
	public GameObject lightObj;
	public GameObject lampMesh;

	public virtual void ObjectAnswer()
	{
		Lamp(!Cont.use.data.lamp);
	}

	public virtual void Lamp(bool v)
	{
		lightObj.SetActive(v);
		lampMesh.SetActive(v);
		Cont.use.data.lamp = v;
	}
}
