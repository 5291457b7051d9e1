using UnityEngine;

public class ScreenFade : MonoBehaviour {
	Texture2D m_FadeTexture;
	GUIStyle m_BackgroundStyle = new GUIStyle();  // Style for background tiling
	Color m_CurrentScreenOverlayColor = new Color(0.0f, 0.0f, 0.0f, 0.0f); // default starting color: black and fully transparent
	Color m_TargetScreenOverlayColor = new Color(0.0f, 0.0f, 0.0f, 0.0f); // default target color: black and fully transparent
	Color m_DeltaColor = new Color(0.0f, 0.0f, 0.0f, 0.0f); // the delta-color is basically the "speed / second" at which the current color should change
	int m_FadeGUIDepth = -1000; // make sure this texture is drawn on top of everything
	
	void Awake()
	{
		// Set up the texture and style used to darken the screen
		m_FadeTexture = new Texture2D(1, 1);
		m_BackgroundStyle.normal.background = m_FadeTexture;
		SetScreenOverlayColor(m_CurrentScreenOverlayColor);
		GlobalAccessor.Instance.Fading = false;
	}
	
	void OnGUI()
	{
		// If the texture's color is not what we want it to be, we should smoothly change it over to the new color
		// OnGUI runs for several events a frame, so the fade moves on the repaint event alone.
		if(Event.current.type == EventType.Repaint && m_CurrentScreenOverlayColor != m_TargetScreenOverlayColor)
		{
			
			
			// diff is > 0 if the the current color has an opacity which is larger than the target color; it's < 0 otherwise
			float diff = m_CurrentScreenOverlayColor.a - m_TargetScreenOverlayColor.a;
			// Opacity change this frame. For a 3 s fade from alpha 1 to 0 the delta alpha is -1/3
			// per second, so at 60 fps this is about -0.0056.
			float fdiff = m_DeltaColor.a * Time.deltaTime;
			// Snap once the remaining gap is smaller than one frame's step, so the fade never
			// overshoots the target alpha. Only alpha is compared, so all channels jump to the
			// target together.
			if(Mathf.Abs(diff) < Mathf.Abs(fdiff)) // if the "to-be" difference between current and target colors is really small, just set the current color to the target
			{
				m_CurrentScreenOverlayColor = m_TargetScreenOverlayColor;
				SetScreenOverlayColor(m_CurrentScreenOverlayColor);
				// reset the delta
				 m_DeltaColor = new Color(0.0f, 0.0f, 0.0f, 0.0f);
				// The fade has finished, so other scripts reading Fading can act again.
				GlobalAccessor.Instance.Fading = false;
			}else{ // otherwise, just keep going!
				// SetScreenOverlayColor also updates the current color, so this step is what moves
				// the fade forward.
				SetScreenOverlayColor( m_CurrentScreenOverlayColor + m_DeltaColor * Time.deltaTime );
				GlobalAccessor.Instance.Fading = true;
				// Both values share a sign while fading, so this is the negative of the alpha
				// still left beyond one frame's step.
				GlobalAccessor.Instance.FadingTimer = fdiff - diff;
			}
		}
// only draw the texture if the opacity is greater than 0  
		if( m_CurrentScreenOverlayColor.a > 0 )
		{			
			GUI.depth = m_FadeGUIDepth;
			// The rect spills past the screen edges so no border is left uncovered.
			GUI.Label( new Rect(-10, -10, Screen.width + 10, Screen.height + 10), m_FadeTexture, m_BackgroundStyle );
		}
	}
	
	public void SetScreenOverlayColor(Color newScreenOverlayColor)
	{
		m_CurrentScreenOverlayColor = newScreenOverlayColor;
		m_FadeTexture.SetPixel(0, 0, m_CurrentScreenOverlayColor);
		m_FadeTexture.Apply();
	}
	
	public void StartFade(Color newScreenOverlayColor, float fadeDuration)
	{
		// A zero or negative duration applies the color at once, which also avoids dividing by
		// zero below.
		if (fadeDuration <= 0.0f)
		{
			SetScreenOverlayColor(newScreenOverlayColor);
		}	
		else
		{
			m_TargetScreenOverlayColor = newScreenOverlayColor;
			// This is the per-second change. For example, black (alpha 1) to clear (alpha 0) over
			// 3 s gives -1/3 alpha per second.
			m_DeltaColor = (m_TargetScreenOverlayColor - m_CurrentScreenOverlayColor) / fadeDuration;
		}
	}
}
