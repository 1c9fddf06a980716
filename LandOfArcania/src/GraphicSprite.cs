/*
 * Draws a pixel rectangle of a Direct3D texture as a screen-space quad, and moves a point toward a
 * destination one frame at a time. ChangeSpriteImage builds the texture from a bitmap and records
 * its top-level size; Draw uses that size to turn the pixel source rectangle into texture
 * coordinates. Draw sets alpha blending and point sampling, sends four pre-transformed vertices as
 * a triangle strip, then turns blending off again. UpdatePosition steps m_Position along the
 * straight line to m_Destination by the static m_MissileSpeed times WorldMap.m_animation_rate, and
 * returns true on arrival.
 */
using System.Drawing;
using System.Drawing.Imaging;

using Microsoft.DirectX;
using Microsoft.DirectX.Direct3D;
using System.Windows;
using System.Windows.Forms;


using Microsoft.DirectX.AudioVideoPlayback;

using LOA;


using System.Resources;
using System.Runtime;



class GraphicSprite
{
    Microsoft.DirectX.Direct3D.Device dev;

    /// <summary>
    /// Shared by every sprite; it is a per-frame step size, scaled by WorldMap.m_animation_rate in
    /// UpdatePosition.
    /// </summary>
    public static int m_MissileSpeed;

    static readonly Vector3 Center = new Vector3(0, 0, 0);

	public Vector3 m_Position;
	public Vector3 m_Destination;


	public float clockWiseRotation;
    public Texture m_SpriteTexture;
    /// <summary>
    /// Full size of mip level 0, used by Draw as the divisor for texture coordinates.
    /// </summary>
    Rectangle m_TextureSize;

	public GraphicSprite(Microsoft.DirectX.Direct3D.Device device, Bitmap image)
	{
		ChangeSpriteImage(device, image);
	}

	/// <summary>
	/// Replaces the texture; the UV divisors come from the texture made, not the bitmap.
	/// </summary>
	public void ChangeSpriteImage(Microsoft.DirectX.Direct3D.Device device, Bitmap image)
	{
		dev = device;
		m_SpriteTexture = new Texture(device, image, Usage.None, Pool.Managed);
		SurfaceDescription desc = m_SpriteTexture.GetLevelDescription(0);
		m_TextureSize = new Rectangle(0, 0, desc.Width, desc.Height);
	}
    
	public void Draw(Sprite sprite, Rectangle sourceRect, Vector3 locationOnScreen)
	{
        // Subtracting half a pixel lines texel centers up with pixel centers under Direct3D 9's
        // pixel-center rule, so point sampling maps source pixels to screen pixels one to one.
        float XCoordCorner1 = locationOnScreen.X - 0.5f;
        float YCoordCorner1 = locationOnScreen.Y - 0.5f;
        float XCoordCorner2 = XCoordCorner1 + sourceRect.Width;
        float YCoordCorner2 = YCoordCorner1 + sourceRect.Height;

        // Pixel edges become 0..1 texture coordinates; for example, a 32-wide source at Left 64 in
        // a 256-wide texture gives u from 0.25 to 0.375.
        float Corner1u = ((float)sourceRect.Left / (float)m_TextureSize.Width);
        float Corner1v = ((float)sourceRect.Top / (float)m_TextureSize.Height);
        float Corner2u = (float)(sourceRect.Left + sourceRect.Width) / (float)m_TextureSize.Width;
        float Corner2v = (float)(sourceRect.Top + sourceRect.Height) / (float)m_TextureSize.Height;

        dev.SetTexture(0, m_SpriteTexture);

        dev.SetRenderState(RenderStates.AlphaBlendEnable, true); // TURN OFF FOR FASTER
        dev.SetRenderState(RenderStates.SourceBlend, (int)Blend.SourceAlpha);
        dev.SetRenderState(RenderStates.DestinationBlend, (int)Blend.InvSourceAlpha);
        dev.SetSamplerState(0, SamplerStageStates.MinFilter, (int)TextureFilter.Point);
        dev.SetSamplerState(0, SamplerStageStates.MagFilter, (int)TextureFilter.Point);
        dev.SetSamplerState(0, SamplerStageStates.MipFilter, (int)TextureFilter.Point);

       
     
                             // The vertices run top-left, top-right, bottom-left, bottom-right, so
                             // the strip forms two triangles covering the quad. Z is 0 and rhw is
                             // 1 because positions are already in screen pixels. The vertex color
                             // is opaque white.
                             CustomVertex.TransformedColoredTextured[] verts = new CustomVertex.TransformedColoredTextured[]
				{
                    new CustomVertex.TransformedColoredTextured(XCoordCorner1, YCoordCorner1, 0, 1, Color.FromArgb(255,255,255).ToArgb(), Corner1u, Corner1v),
                    new CustomVertex.TransformedColoredTextured(XCoordCorner2, YCoordCorner1, 0, 1, Color.FromArgb(255,255,255).ToArgb(), Corner2u, Corner1v),
                    new CustomVertex.TransformedColoredTextured(XCoordCorner1, YCoordCorner2, 0, 1, Color.FromArgb(255,255,255).ToArgb(), Corner1u, Corner2v),
                    new CustomVertex.TransformedColoredTextured(XCoordCorner2, YCoordCorner2, 0, 1, Color.FromArgb(255,255,255).ToArgb(), Corner2u, Corner2v),
				};
        
		dev.VertexFormat = CustomVertex.TransformedColoredTextured.Format;
		dev.DrawUserPrimitives(PrimitiveType.TriangleStrip, 2, verts);
        
		// Blending is switched off afterwards so later draws don't inherit it; the sampler filters
		// stay at Point.
		dev.SetRenderState(RenderStates.AlphaBlendEnable, false);

	}
	/// <summary>
	/// Returns true once the position has reached or passed the destination. The position is not
	/// clamped, so it can end slightly past the destination.
	/// </summary>
	public bool UpdatePosition()
	{
		float m;

		// Equal X gives a zero denominator, so m becomes an infinity whose sign tells the vertical
		// direction; equal X and Y give NaN: the missile is already there.
		m = (m_Position.Y - m_Destination.Y) / (m_Position.X - m_Destination.X);
		if(float.IsNaN(m))
			return true;

		// Negative infinity means the numerator was negative, so the destination lies at a larger
		// Y; Y rises until it reaches or passes it.
		if(float.IsNegativeInfinity(m))
		{
			m_Position.Y = m_Position.Y + (m_MissileSpeed)*(WorldMap.m_animation_rate);
			if(m_Position.Y >= m_Destination.Y)
				return true;


			return false;
		}
		// Positive infinity means the destination lies at a smaller Y, so Y falls instead.
		if(float.IsPositiveInfinity(m))
		{
			m_Position.Y = m_Position.Y - (m_MissileSpeed)*(WorldMap.m_animation_rate);
			if(m_Position.Y <= m_Destination.Y)
				return true;

			return false;
		}

		// The speed applies to X alone, and Y is recomputed on the line through the destination
		// with slope m, so steeper paths cover more distance per step. Example: (0,0) toward
		// (10,5) gives m = 0.5; a step of 4 gives X = 4 and Y = 0.5*(4-10)+5 = 2.
		if(m_Position.X <= m_Destination.X)
		{/// NOTE MISSILE STOPS
			m_Position.X += (m_MissileSpeed)*(WorldMap.m_animation_rate);
			m_Position.Y = m*(m_Position.X-m_Destination.X) + m_Destination.Y;
			if(m_Position.X >= m_Destination.X)
				return true;

			return false;
		}
		else
		{ /// NOTE MISSILE STOPS
			// Mirror case for a destination to the left: X decreases and arrival is tested with
			// <=.
			m_Position.X -= (m_MissileSpeed)*(WorldMap.m_animation_rate);
			m_Position.Y = m*(m_Position.X-m_Destination.X) + m_Destination.Y;
			if(m_Position.X <= m_Destination.X)
				return true;

			return false;
		}
	}


}
