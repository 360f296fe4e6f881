/*
 * Cycles an Image on the same object through a sprite list, stepping once each time m_ChangeRate
 * seconds of frame time pass and wrapping back to the first sprite.
 */
namespace SydaTia.Game
{
	using UnityEngine;
	using UnityEngine.UI;

	public class AnimSprite : MonoBehaviour
	{
		public float m_ChangeRate = 0.5f;
		[SerializeField] private Sprite[] m_Sprites;

		private float m_ChangeTimer = 0;
		private int animIndex = 0;
		private Image m_Image;
		// Use this for initialization
		void Awake ()
		{
			m_Image = GetComponent<Image>();
		}
		
		// Update is called once per frame
		void Update ()
		{
			m_ChangeTimer += Time.deltaTime;
			if (m_ChangeTimer >= m_ChangeRate)
			{
				animIndex += 1;
				if (animIndex >= m_Sprites.Length)
				{
					animIndex = 0;
				}
				m_Image.sprite = m_Sprites[animIndex];
				// Subtracting instead of zeroing keeps leftover time so the rate holds across
				// frames, but at most one step happens per frame.
				m_ChangeTimer -= m_ChangeRate;
			}
		}
	}
}
