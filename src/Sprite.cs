internal static unsafe partial class Module
{
    // The program's D3DX sprite; the game's Direct3D set-up, which is not in this code, fills it.
    public static ID3DXSprite* sprite;

    /// <summary>
    /// Draws the sprite's texture at (x, y), scaled by zoomx/zoomy, rotated counterclockwise by
    /// rot degrees and tinted with color. Mode 2 mirrors it left to right about x; mode 1 draws it
    /// as it is. unused is taken for the callers' sake and means nothing.
    /// </summary>
    public static void putsprite(stype* sp, int x, int y, float zoomx, float zoomy, int rot, uint color, int mode, int unused)
    {
        if (mode == 2)
        {
            zoomx = -zoomx;
        }
        float angle = rot * 3.1415926f / 180;
        float c = cosf(angle);
        float s = sinf(angle);
        D3DXMATRIX matrix = default;
        matrix._11 = zoomx * c;
        matrix._12 = zoomx * s;
        matrix._21 = -zoomy * s;
        matrix._22 = zoomy * c;
        matrix._33 = 1f;
        matrix._41 = x;
        matrix._42 = y;
        matrix._44 = 1f;
        sprite->SetTransform(&matrix);
        sprite->Draw(sp->p, null, null, null, color);
    }
}
