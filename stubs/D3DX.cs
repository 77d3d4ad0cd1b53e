using System.Runtime.InteropServices;

// Stand-in for the D3DX sprite of the DirectX SDK. Direct3D is a renderer and is not rebuilt
// here: SetTransform keeps the matrix, and Draw records in order what was drawn (texture,
// transform, colour) instead of rendering it.

internal struct D3DXMATRIX
{
    public float _11, _12, _13, _14;
    public float _21, _22, _23, _24;
    public float _31, _32, _33, _34;
    public float _41, _42, _43, _44;
}

internal unsafe struct D3DXSPRITE_DRAW
{
    public IDirect3DTexture9* texture;
    public D3DXMATRIX transform;
    public uint color;
}

internal unsafe struct ID3DXSprite
{
    public D3DXMATRIX transform;
    public D3DXSPRITE_DRAW* draws;
    public int drawcount;

    public int SetTransform(D3DXMATRIX* matrix)
    {
        transform = *matrix;
        return 0;
    }

    public int Draw(IDirect3DTexture9* texture, tagRECT* srcrect, D3DXVECTOR3* center, D3DXVECTOR3* position, uint color)
    {
        draws = (D3DXSPRITE_DRAW*)NativeMemory.Realloc(draws, (nuint)((drawcount + 1) * sizeof(D3DXSPRITE_DRAW)));
        draws[drawcount].texture = texture;
        draws[drawcount].transform = transform;
        draws[drawcount].color = color;
        drawcount++;
        return 0;
    }
}
