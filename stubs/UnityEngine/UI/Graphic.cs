// Stand-in for UnityEngine.UI.Graphic, Image and Text (not Unity): state only, nothing is drawn.
namespace UnityEngine.UI
{
    public abstract class Graphic : MonoBehaviour
    {
        private Color m_Color = new Color(1f, 1f, 1f, 1f);

        public virtual Color color
        {
            get { return m_Color; }
            set { m_Color = value; }
        }
    }

    public class Image : Graphic
    {
        private Sprite m_Sprite;
        private Sprite m_OverrideSprite;
        private float m_FillAmount = 1f;

        public Sprite sprite
        {
            get { return m_Sprite; }
            set { m_Sprite = value; }
        }

        // As in Unity: reading gives the sprite actually shown (the override if set, else sprite).
        public Sprite overrideSprite
        {
            get { return m_OverrideSprite != null ? m_OverrideSprite : m_Sprite; }
            set { m_OverrideSprite = value; }
        }

        public float fillAmount
        {
            get { return m_FillAmount; }
            set { m_FillAmount = value < 0f ? 0f : (value > 1f ? 1f : value); }
        }

        // Sprites are blank placeholders without a pixel size, so the rect keeps its size.
        public virtual void SetNativeSize()
        {
        }
    }

    public class Text : Graphic
    {
        private string m_Text = "";

        public virtual string text
        {
            get { return m_Text; }
            set { m_Text = value ?? ""; }
        }
    }
}
