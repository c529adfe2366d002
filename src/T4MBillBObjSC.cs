using UnityEngine;

public class T4MBillBObjSC:MonoBehaviour 
{
	/// <summary>
	/// Hidden from the Inspector only; as public fields they still serialize.
	/// </summary>
	[HideInInspector]
	public Renderer Render;
	[HideInInspector]
	public Transform Transf;
}
