using UnityEngine;

/// <summary>
/// The surface kind of a stadium collision mesh (grass, fence, wire, stand ...) that a ball
/// hitting it reads, with the id of the target it belongs to.
/// Note: a custom attribute class in the global namespace must derive from System.Attribute by
/// its full name, as this component takes the plain name.
/// </summary>
public class Attribute : MonoBehaviour
{
	public MeshAttribute m_MeshAttrib = MeshAttribute.NN_Normal;
	public int targetID = 0;
}
