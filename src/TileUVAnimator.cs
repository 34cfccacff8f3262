/*
 * Plays a sprite sheet of m_TileX by m_TileY tiles at m_FPS frames per second. The frame is
 * derived from the time since the level loaded, so a skipped frame still lands on the right tile.
 * The offset is written only when the frame index changes, and only while the renderer is visible.
 * Single-column sheets use a row-only path that keeps the material's original x scale.
 */
using UnityEngine;

public class TileUVAnimator : MonoBehaviour {

	private Renderer m_Renderer;

	public int m_TileX = 1;
	public int m_TileY = 1;
	public int m_FPS = 1;
	
	// 瓦片大小
	private Vector2 m_TextureScale = Vector2.zero;
	// 原始瓦片大小
	private Vector2 m_OldTextureScale = Vector2.zero;
	
	// 用于记录上一帧的贴图索引
	private int m_LatsIndex = -1;
    // Use this for initialization
	void Start () {

		// 计算动画瓦片大小
		m_TextureScale = new Vector2(1f / m_TileX, 1f / m_TileY);

		m_Renderer = gameObject.GetComponent<Renderer>();

		if (m_Renderer == null)
		{
			// Without a renderer the component disables itself, so Update never runs.
			enabled = false;
			return;
		}

		// 获得原始的贴图缩放大小
		m_OldTextureScale = m_Renderer.material.GetTextureScale("_MainTex");

		// With one column, the material's own x tiling is kept rather than forced to 1.
		if (m_TileX == 1)
		{
			m_TextureScale.x = m_OldTextureScale.x;
		}

		
		// 设置贴图的缩放
		m_Renderer.material.SetTextureScale("_MainTex", m_TextureScale);
	}
	
	/// <summary>
	/// 更新一行(m_TileX == 1时调用该函数)
	/// </summary>
	void UpdateTileLine()
	{
		// 计算帧索引
		int index = (int)(Time.timeSinceLevelLoad * m_FPS) % (m_TileX * m_TileY);
		
		// 判断该帧是否已经显示
		if (index != m_LatsIndex)
		{
			// 计算偏移值
			float offsetY = (float)index / m_TileY;
			// For example, with m_TileY 4 and frame 1, offsetY is 0.25, giving y 0.75.
			Vector2 offset = new Vector2(1, 1-offsetY);
			
			// 设置纹理偏移，移动可视的贴图区域
			m_Renderer.material.SetTextureOffset("_MainTex", offset);
			
			// 保存当前索引，下次判断使用
			m_LatsIndex = index;
		}
	}
	
	/// <summary>
	/// 更新多行(m_TileX > 1时调用该函数)
	/// </summary>
	void UpdateTile()
	{
		// 计算帧索引
		int index = (int)(Time.timeSinceLevelLoad * m_FPS) % (m_TileX * m_TileY);
		
		// 判断该帧是否已经显示
		if (index != m_LatsIndex)
		{
			// 计算行列
			int nTileX = index % m_TileX;
			// For example, with m_TileX 4 and frame 6, the tile is column 2, row 1. That gives
			// offset x 0.5 and y 1 − scale.y.
			int nTileY = index / m_TileX;
			
			// 根据公式 offset = index * scale， 计算贴图偏移
			Vector2 offset = new Vector2(nTileX * m_TextureScale.x, 1-m_TextureScale.y * nTileY);
			
			// 设置纹理偏移，移动可视的贴图区域
			m_Renderer.material.SetTextureOffset("_MainTex", offset);
			
			// 保存当前索引，下次判断使用
			m_LatsIndex = index;
		}
	}
	
	
	void Update()
	{
        // While the renderer is off-screen, no offsets are written. Because the index comes from
        // elapsed time, playback resumes at the current frame.
        if (GetComponent<Renderer>().isVisible)
        {
			if (m_TileX == 1)
			{
				UpdateTileLine();
			}
			else
			{		
				// 渲染多行贴图 分镜动画
				UpdateTile();
			}
		}
	}
}
