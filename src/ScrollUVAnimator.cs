/*
 * Scrolls the renderer's main texture vertically through a strip of m_VerticalCount frames. It
 * alternates a wait phase and a play phase, each timed with m_Timer. Start scales the texture so
 * one frame fills the surface. Each Update first advances the phase, then during play slides the
 * offset from the current frame toward the next.
 */
using UnityEngine;

public class ScrollUVAnimator : MonoBehaviour {

	public int			m_MaterialIndex;
	public int			m_VerticalCount;
	public float		m_fWaitTIme			= 1;
	public float		m_fScrollTime		= 1;



	private CustomTimer        	m_Timer;
    private SCROLL_STATE		m_ScrollState;
	
	// 动画对象
	private Renderer 			m_Renderer; 
	private int					m_CurrIndex;
	
	void Start()
    {
	    m_Timer 			= new CustomTimer();
        m_Timer.Active  	= true;

		m_Renderer 			= GetComponent<Renderer>();

		// For example, with m_VerticalCount 4 the y scale is 0.25, one quarter of the texture.
		Vector2 vTexScale	= new Vector2(1, (float)(1f / m_VerticalCount));
		m_Renderer.material.SetTextureScale("_MainTex", vTexScale);
	}

    void SetScrollState(SCROLL_STATE sState)
    {
        // The timer restarts on every phase change, so each phase is measured from zero.
        m_Timer.Time        = 0.0f;
        m_ScrollState      = sState;
	}

    void ProcessToggleState()
    {
	    m_Timer.Time += Time.deltaTime;
		
        if (m_ScrollState == SCROLL_STATE.eSS_WAIT)
        {
		    if (m_Timer.Time > m_fWaitTIme)
            {
                SetScrollState(SCROLL_STATE.eSS_PLAY);

				// The frame index advances when a wait ends and wraps to 0 after the last frame.
				m_CurrIndex += 1;

				if(m_CurrIndex >= m_VerticalCount)
				{
					m_CurrIndex = 0;
				}
            }
        }
        else
        {
		    if (m_Timer.Time > m_fScrollTime)
            {
                SetScrollState(SCROLL_STATE.eSS_WAIT);
            }
        }
	}
	
	void Update()
    {
		ProcessToggleState();

		if(m_ScrollState == SCROLL_STATE.eSS_PLAY)
		{
			float fCurrentTime 	= m_Timer.Time;
			float fScrollTime 	= m_fScrollTime;

			int textureIndex 	= m_CurrIndex;
			float x 			= (float)textureIndex / m_VerticalCount;
			float y				= (float)(textureIndex+1) / m_VerticalCount;

			// For example, with 4 frames, index 1 and halfway through the scroll, Lerp(0.25, 0.5,
			// 0.5) = 0.375, giving offset y 0.625. Lerp clamps t to the range 0 to 1.
			float fOffsetY 		= Mathf.Lerp(x, y, fCurrentTime / fScrollTime);
            Vector2 vTexOffset = new Vector2(1, 1-fOffsetY);
			m_Renderer.material.SetTextureOffset("_MainTex", vTexOffset);
		}
	}
}
