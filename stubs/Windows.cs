// Stand-in for the Windows SDK and DirectX SDK headers, which can't be had on this machine: the
// handles, structs and COM interfaces that Module's imports name. A type that only stands behind
// a pointer has no members. The D3DX sprite itself is in D3DX.cs.

internal struct HWND__
{
}

internal struct HIMC__
{
}

internal struct HFONT__
{
}

internal struct HINSTANCE__
{
}

internal struct HMENU__
{
}

internal struct HICON__
{
}

internal struct HMMIO__
{
}

internal struct tagRECT
{
}

internal struct tagMSG
{
}

internal struct tagWNDCLASSEXA
{
}

internal struct _GUID
{
}

internal struct _RTL_CRITICAL_SECTION
{
}

internal struct _iobuf
{
}

internal struct _OVERLAPPED
{
}

internal struct _SECURITY_ATTRIBUTES
{
}

internal struct _MMCKINFO
{
}

internal struct _MMIOINFO
{
}

internal struct IUnknown
{
}

internal struct IDirect3D9
{
}

internal struct IDirect3DDevice9
{
}

internal struct IDirect3DTexture9
{
}

internal struct ID3DXFont
{
}

internal struct IDirectSound8
{
}

internal struct D3DXVECTOR2
{
    public float x;
    public float y;
}

internal struct D3DXVECTOR3
{
    public float x;
    public float y;
    public float z;
}

internal struct D3DXFLOAT16
{
    public ushort value;
}
