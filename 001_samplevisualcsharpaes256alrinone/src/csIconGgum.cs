/*
 * Dims or lights each icon in a fixed row to show how many of csDoc.m_nGgum are held.
 */
using UnityEngine;

public class csIconGgum : MonoBehaviour
{
	public GameObject[] m_objAryGgumIcon = new GameObject[csCommon.MAX_UI_ICON_GGUM];
	UISprite[] m_sprAryGgumIcon = new UISprite[csCommon.MAX_UI_ICON_GGUM];

	/// <summary>
	/// Starts at -1 so the first Update always paints the icons.
	/// </summary>
	int m_nNum = -1;
	Color COLOR_DFT = new Color(1.0f, 1.0f, 1.0f, 1.0f);
	Color COLOR_DISABLE = new Color(1.0f, 1.0f, 1.0f, 0.2f);

	void Start()
	{
		for (int i = 0; i < csCommon.MAX_UI_ICON_GGUM; i++)
		{
			m_sprAryGgumIcon[i] = m_objAryGgumIcon[i].GetComponent<UISprite>();
		}
	}

	void Update()
	{
		if (m_nNum != csDoc.m_nGgum)
		{
			m_nNum = csDoc.m_nGgum;

			for (int i = 0; i < csCommon.MAX_UI_ICON_GGUM; i++)
			{
				// Icons below the count are opaque; the rest drop to 20% alpha.
				m_sprAryGgumIcon[i].color = i < m_nNum ? COLOR_DFT : COLOR_DISABLE;
			}
		}
	}
}
