/*
 * Scrolls the main texture horizontally at m_ScrollSpeed in LateUpdate, starting from the
 * material's existing offset.
 */
using UnityEngine;

public class UVanimator : MonoBehaviour {
	
	public float 	 m_ScrollSpeed = 1.0f;
	
	private Material _material;
	public Vector2     _texOffset;

	// Use this for initialization
	void Start () {
	    _material = this.gameObject.GetComponent<Renderer>().material;
	    _texOffset = _material.GetTextureOffset("_MainTex");
	}

	void LateUpdate () {
	    if (Time.timeScale > 0)
        {
            // Dividing by timeScale roughly undoes time scaling, so the scroll speed does not
            // follow slow motion. A time scale of zero pauses scrolling.
            _texOffset.x += Time.deltaTime/Time.timeScale * m_ScrollSpeed;
            _material.SetTextureOffset("_MainTex",_texOffset);
	    }
        // The x offset wraps back to 0 once it passes 1.
        if (_texOffset.x > 1.0f)
	    {
		    _texOffset.x = 0;
	    }
	}
}
