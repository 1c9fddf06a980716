using System.Drawing;

/// <summary>
/// One page of a chapter in Globals.g_Chapter; the image may be null.
/// </summary>
class ChapterPage
{
	public string m_PageText;
	public Image m_PageImage;
}
