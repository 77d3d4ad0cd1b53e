/*
 * Declares the native Win32, C runtime, Direct3D 9, DirectInput, DirectSound, IME and
 * multimedia-file entry points used through P/Invoke, and builds small game helpers on them and on
 * shared static fields such as himc, global_current_time, now_rand_seed and the
 * cttime/cttype/ctlevel pairs. The helpers cover a frame timer, a seeded pseudo-random generator,
 * allocation and reset of object slots, and recognition of multi-step key commands against range,
 * level and gauge limits. They also include an afterimage ring buffer, where capture_pos writes
 * entries that draw_zanzou reads back, and init/free pairs for pointer arrays. Call order matters:
 * Inittimer comes before Getframetime, set_rand before random, and each init routine before its
 * matching free routine.
 */
using System.Runtime.InteropServices;

internal static unsafe partial class Module
{
    /// <summary>
    /// The C runtime imports state the Cdecl convention because those exports clean up their own
    /// arguments differently from the Win32 APIs. The Win32 imports use the default platform
    /// convention.
    /// </summary>
    [DllImport("msvcrt.dll", CallingConvention = CallingConvention.Cdecl)]
    public static extern uint strlen(sbyte* str);

    [DllImport("imm32.dll")]
    public static extern HIMC__* ImmGetContext(HWND__* hwnd);

    [DllImport("imm32.dll")]
    public static extern int ImmReleaseContext(HWND__* hwnd, HIMC__* context);

    [DllImport("imm32.dll")]
    public static extern int ImmSetOpenStatus(HIMC__* context, int open);

    [DllImport("imm32.dll")]
    public static extern int ImmGetConversionStatus(HIMC__* context, uint* conversion, uint* sentence);

    [DllImport("imm32.dll")]
    public static extern int ImmSetConversionStatus(HIMC__* context, uint conversion, uint sentence);

    [DllImport("imm32.dll")]
    public static extern int ImmGetCompositionStringA(HIMC__* context, uint index, void* buffer, uint length);

    [DllImport("msvcrt.dll", CallingConvention = CallingConvention.Cdecl)]
    public static extern void* memcpy(void* dest, void* src, uint count);

    [DllImport("msvcrt.dll", CallingConvention = CallingConvention.Cdecl)]
    public static extern sbyte* strcpy(sbyte* dest, sbyte* src);

    [DllImport("msvcrt.dll", CallingConvention = CallingConvention.Cdecl)]
    public static extern void* memset(void* dest, int value, uint count);

    [DllImport("d3dx9_43.dll")]
    public static extern int D3DXCreateFont(IDirect3DDevice9* device, HFONT__* font, ID3DXFont** result);

    [DllImport("gdi32.dll")]
    public static extern HFONT__* CreateFontA(int height, int width, int escapement, int orientation, int weight, uint italic, uint underline, uint strikeOut, uint charSet, uint outPrecision, uint clipPrecision, uint quality, uint pitchAndFamily, sbyte* faceName);

    [DllImport("gdi32.dll")]
    public static extern int DeleteObject(void* handle);

    [DllImport("winmm.dll")]
    public static extern uint timeGetTime();

    [DllImport("kernel32.dll")]
    public static extern void LeaveCriticalSection(_RTL_CRITICAL_SECTION* section);

    [DllImport("kernel32.dll")]
    public static extern void EnterCriticalSection(_RTL_CRITICAL_SECTION* section);

    [DllImport("msvcrt.dll", CallingConvention = CallingConvention.Cdecl)]
    public static extern double cos(double value);

    [DllImport("msvcrt.dll", CallingConvention = CallingConvention.Cdecl)]
    public static extern double sin(double value);

    [DllImport("msvcrt.dll", CallingConvention = CallingConvention.Cdecl)]
    public static extern double sqrt(double value);

    [DllImport("msvcrt.dll", CallingConvention = CallingConvention.Cdecl)]
    public static extern void free(void* block);

    [DllImport("msvcrt.dll", CallingConvention = CallingConvention.Cdecl)]
    public static extern void* malloc(uint size);

    [DllImport("msvcrt.dll", CallingConvention = CallingConvention.Cdecl)]
    public static extern int strcmp(sbyte* left, sbyte* right);

    [DllImport("msvcrt.dll", CallingConvention = CallingConvention.Cdecl)]
    public static extern int fclose(_iobuf* stream);

    [DllImport("msvcrt.dll", CallingConvention = CallingConvention.Cdecl)]
    public static extern sbyte* fgets(sbyte* buffer, int count, _iobuf* stream);

    [DllImport("kernel32.dll")]
    public static extern sbyte* lstrcatA(sbyte* dest, sbyte* src);

    [DllImport("kernel32.dll")]
    public static extern sbyte* lstrcpyA(sbyte* dest, sbyte* src);

    [DllImport("msvcrt.dll", CallingConvention = CallingConvention.Cdecl)]
    public static extern _iobuf* fopen(sbyte* path, sbyte* mode);

    [DllImport("msvcrt.dll", CallingConvention = CallingConvention.Cdecl)]
    public static extern uint fread(void* buffer, uint size, uint count, _iobuf* stream);

    [DllImport("d3dx9_43.dll")]
    public static extern D3DXMATRIX* D3DXMatrixLookAtLH(D3DXMATRIX* output, D3DXVECTOR3* eye, D3DXVECTOR3* at, D3DXVECTOR3* up);

    [DllImport("d3dx9_43.dll")]
    public static extern int D3DXCreateTextureFromFileInMemory(IDirect3DDevice9* device, void* data, uint size, IDirect3DTexture9** texture);

    [DllImport("msvcrt.dll", CallingConvention = CallingConvention.Cdecl)]
    public static extern uint fwrite(void* buffer, uint size, uint count, _iobuf* stream);

    [DllImport("msvcrt.dll", CallingConvention = CallingConvention.Cdecl)]
    public static extern sbyte* strcat(sbyte* dest, sbyte* src);

    [DllImport("kernel32.dll")]
    public static extern int CloseHandle(void* handle);

    [DllImport("kernel32.dll")]
    public static extern int ReadFile(void* file, void* buffer, uint toRead, uint* read, _OVERLAPPED* overlapped);

    [DllImport("kernel32.dll")]
    public static extern uint GetFileSize(void* file, uint* sizeHigh);

    [DllImport("kernel32.dll")]
    public static extern void* CreateFileA(sbyte* fileName, uint access, uint shareMode, _SECURITY_ATTRIBUTES* security, uint creation, uint flags, void* templateFile);

    [DllImport("dinput8.dll")]
    public static extern int DirectInput8Create(HINSTANCE__* instance, uint version, _GUID* riid, void** output, IUnknown* outer);

    [DllImport("d3dx9_43.dll")]
    public static extern int D3DXCreateSprite(IDirect3DDevice9* device, ID3DXSprite** sprite);

    [DllImport("d3d9.dll")]
    public static extern IDirect3D9* Direct3DCreate9(uint sdkVersion);

    [DllImport("kernel32.dll")]
    public static extern void DeleteCriticalSection(_RTL_CRITICAL_SECTION* section);

    [DllImport("d3dx9_43.dll")]
    public static extern D3DXMATRIX* D3DXMatrixPerspectiveFovLH(D3DXMATRIX* output, float fovy, float aspect, float zNear, float zFar);

    [DllImport("d3dx9_43.dll")]
    public static extern D3DXMATRIX* D3DXMatrixTranslation(D3DXMATRIX* output, float x, float y, float z);

    [DllImport("msvcrt.dll", CallingConvention = CallingConvention.Cdecl)]
    public static extern double fabs(double value);

    [DllImport("user32.dll")]
    public static extern void PostQuitMessage(int exitCode);

    [DllImport("user32.dll")]
    public static extern int DefWindowProcA(HWND__* hwnd, uint msg, uint wParam, int lParam);

    [DllImport("user32.dll")]
    public static extern int KillTimer(HWND__* hwnd, uint id);

    [DllImport("user32.dll")]
    public static extern int PostMessageA(HWND__* hwnd, uint msg, uint wParam, int lParam);

    [DllImport("user32.dll")]
    public static extern int InvalidateRect(HWND__* hwnd, tagRECT* rect, int erase);

    [DllImport("user32.dll")]
    public static extern int ValidateRect(HWND__* hwnd, tagRECT* rect);

    [DllImport("user32.dll")]
    public static extern int WaitMessage();

    [DllImport("user32.dll")]
    public static extern int DispatchMessageA(tagMSG* msg);

    [DllImport("user32.dll")]
    public static extern int TranslateMessage(tagMSG* msg);

    [DllImport("user32.dll")]
    public static extern int GetMessageA(tagMSG* msg, HWND__* hwnd, uint filterMin, uint filterMax);

    [DllImport("user32.dll")]
    public static extern int PeekMessageA(tagMSG* msg, HWND__* hwnd, uint filterMin, uint filterMax, uint remove);

    [DllImport("user32.dll")]
    public static extern int UpdateWindow(HWND__* hwnd);

    [DllImport("user32.dll")]
    public static extern int ShowWindow(HWND__* hwnd, int cmdShow);

    [DllImport("user32.dll")]
    public static extern HWND__* CreateWindowExA(uint exStyle, sbyte* className, sbyte* windowName, uint style, int x, int y, int width, int height, HWND__* parent, HMENU__* menu, HINSTANCE__* instance, void* param);

    [DllImport("user32.dll")]
    public static extern int AdjustWindowRect(tagRECT* rect, uint style, int menu);

    [DllImport("user32.dll")]
    public static extern ushort RegisterClassExA(tagWNDCLASSEXA* wndClass);

    [DllImport("user32.dll")]
    public static extern HICON__* LoadCursorA(HINSTANCE__* instance, sbyte* cursorName);

    [DllImport("kernel32.dll")]
    public static extern void InitializeCriticalSection(_RTL_CRITICAL_SECTION* section);

    [DllImport("ole32.dll")]
    public static extern int CoCreateInstance(_GUID* clsid, IUnknown* outer, uint context, _GUID* iid, void** output);

    [DllImport("ole32.dll")]
    public static extern int CoInitialize(void* reserved);

    [DllImport("kernel32.dll")]
    public static extern int MultiByteToWideChar(uint codePage, uint flags, sbyte* source, int sourceLength, ushort* dest, int destLength);

    [DllImport("kernel32.dll")]
    public static extern uint GetCurrentDirectoryA(uint length, sbyte* buffer);

    [DllImport("ole32.dll")]
    public static extern void CoUninitialize();

    [DllImport("msvcrt.dll", CallingConvention = CallingConvention.Cdecl)]
    public static extern int atoi(sbyte* str);

    [DllImport("kernel32.dll")]
    public static extern int lstrlenW(ushort* str);

    [DllImport("kernel32.dll")]
    public static extern int WideCharToMultiByte(uint codePage, uint flags, ushort* source, int sourceLength, sbyte* dest, int destLength, sbyte* defaultChar, int* usedDefault);

    [DllImport("msvcrt.dll", CallingConvention = CallingConvention.Cdecl)]
    public static extern ushort* wcscpy(ushort* dest, ushort* src);

    [DllImport("d3dx9_43.dll")]
    public static extern D3DXMATRIX* D3DXMatrixRotationZ(D3DXMATRIX* output, float angle);

    [DllImport("d3dx9_43.dll")]
    public static extern D3DXMATRIX* D3DXMatrixMultiply(D3DXMATRIX* output, D3DXMATRIX* left, D3DXMATRIX* right);

    [DllImport("dsound.dll")]
    public static extern int DirectSoundCreate8(_GUID* device, IDirectSound8** sound, IUnknown* outer);

    [DllImport("kernel32.dll")]
    public static extern void* LocalFree(void* mem);

    [DllImport("kernel32.dll")]
    public static extern int LocalUnlock(void* mem);

    [DllImport("kernel32.dll")]
    public static extern void* LocalLock(void* mem);

    [DllImport("kernel32.dll")]
    public static extern void* LocalAlloc(uint flags, uint bytes);

    [DllImport("winmm.dll")]
    public static extern uint mmioAscend(HMMIO__* mmio, _MMCKINFO* chunk, uint flags);

    [DllImport("winmm.dll")]
    public static extern int mmioRead(HMMIO__* mmio, sbyte* buffer, int count);

    [DllImport("winmm.dll")]
    public static extern uint mmioClose(HMMIO__* mmio, uint flags);

    [DllImport("winmm.dll")]
    public static extern uint mmioDescend(HMMIO__* mmio, _MMCKINFO* chunk, _MMCKINFO* parent, uint flags);

    [DllImport("winmm.dll")]
    public static extern HMMIO__* mmioOpenA(sbyte* fileName, _MMIOINFO* info, uint flags);

    /// <summary>
    /// Copies the value at source into b and returns b, so the call can sit inside a larger
    /// expression.
    /// </summary>
    public static D3DXFLOAT16* d3dxfloat16(D3DXFLOAT16* b, D3DXFLOAT16* source)
    {
        *b = *source;
        return b;
    }

    /// <summary>
    /// Measures only the horizontal gap between two objects and ignores y. For example, x values of
    /// 30 and 75 give 45 in either argument order.
    /// </summary>
    public static int getdistance(_OBJECT* eobj, _OBJECT* myobj)
    {
        int distance;
        if (eobj->x > myobj->x)
        {
            distance = eobj->x - myobj->x;
        }
        else
        {
            distance = myobj->x - eobj->x;
        }
        return distance;
    }

    /// <summary>
    /// Walks the first total entries of tobj and returns at the first one whose owner matches and
    /// whose type is not 1 when its horizontal distance from my is strictly less than range. That
    /// object's type is written to getflag. When nothing matches, the method returns false and
    /// leaves getflag untouched.
    /// </summary>
    public static bool search_tobi(_OBJECT* tobj, _OBJECT* my, int total, float range, int owner, int* getflag)
    {
        int i = 0;
        while (i < total)
        {
            if (tobj[i].owner == owner)
            {
                if (tobj[i].type != 1)
                {
                    int distance;
                    if (tobj[i].x < my->x)
                    {
                        distance = my->x - tobj[i].x;
                    }
                    else
                    {
                        distance = tobj[i].x - my->x;
                    }
                    if (range > distance)
                    {
                        *getflag = tobj[i].type;
                        return true;
                    }
                }
            }
            i++;
        }
        return false;
    }

    /// <summary>
    /// Checks command number num against the table. The method returns 0 as soon as one matching
    /// entry is in range and its level rule passes. It returns 2 if a matching entry was out of
    /// range and none passed. It returns 1 otherwise, including when no entry carries num.
    /// </summary>
    public static int look_command(_CONT* ctr, int num, int total, int inflag, int chlevel, int myx, int myy, int ex, int ey, float* mygauge, int* mpflag)
    {
        int i;
        int result;
        int disty;
        int distx;
        if (myx < ex)
        {
            distx = ex - myx;
        }
        else
        {
            distx = myx - ex;
        }
        if (myy < ey)
        {
            disty = ey - myy;
        }
        else
        {
            disty = myy - ey;
        }
        result = 1;
        i = 0;
        while (i < total)
        {
            if (ctr[i].number == num)
            {
                // The entry's flag bits must all be present in inflag. For example, a flag of 6
                // needs inflag bits 2 and 4; an inflag of 14 passes and an inflag of 2 fails.
                if ((ctr[i].flag & inflag) == ctr[i].flag)
                {
                    // The range test here is strict, whereas checkcontrol accepts a distance equal
                    // to the range.
                    if (ctr[i].range_x > distx && ctr[i].range_y > disty)
                    {
                        // Entries with no cost accept on the level rule alone: chlevel must be at
                        // or below a chlevel that is not -1, or it must equal a special_level that
                        // is not -1.
                        if (ctr[i].consume <= 0f)
                        {
                            if (chlevel <= ctr[i].chlevel)
                            {
                                if (ctr[i].chlevel != -1)
                                {
                                    return 0;
                                }
                            }
                            // Both operands of the single & are bool, so both sides are evaluated.
                            // The test passes only when chlevel equals special_level and
                            // special_level is not -1.
                            if (chlevel == ctr[i].special_level & ctr[i].special_level != -1)
                            {
                                return 0;
                            }
                        }
                        else if (*mpflag == 1)
                        {
                            if (chlevel <= ctr[i].chlevel)
                            {
                                if (ctr[i].chlevel != -1)
                                {
                                    *mygauge -= ctr[i].consume;
                                    *mpflag = 0;
                                    return 0;
                                }
                            }
                            if (chlevel == ctr[i].special_level & ctr[i].special_level != -1)
                            {
                                *mygauge -= ctr[i].consume;
                                *mpflag = 0;
                                return 0;
                            }
                        }
                    }
                    else
                    {
                        result = 2;
                    }
                }
            }
            i++;
        }
        return result;
    }

    /// <summary>
    /// Releases the shared input context only when imm_initflag is nonzero. It returns 1 either
    /// way.
    /// </summary>
    public static int IME_close()
    {
        if (imm_initflag != 0)
        {
            ImmReleaseContext(imm_hwnd, himc);
        }
        return 1;
    }

    /// <summary>
    /// This wrapper and the ones that follow pass the shared himc context, so they depend on
    /// whatever code set himc and imm_hwnd earlier.
    /// </summary>
    public static int IME_getstatus(uint* dwConv, uint* dwSent)
    {
        return ImmGetConversionStatus(himc, dwConv, dwSent);
    }

    public static int IME_setstatus(uint dwConv, uint dwSent)
    {
        return ImmSetConversionStatus(himc, dwConv, dwSent);
    }

    public static int IME_getcompstring(uint flag, void* buffer, uint size)
    {
        return ImmGetCompositionStringA(himc, flag, buffer, size);
    }

    /// <summary>
    /// Reads composition data through IME_getcompstring using the fixed index 8. It returns
    /// whatever ImmGetCompositionStringA reports.
    /// </summary>
    public static int IME_get_string(sbyte* buffer, int size)
    {
        return IME_getcompstring(8, buffer, (uint)size);
    }

    public static int ime_get_ring_index()
    {
        return ime_ring_top;
    }

    /// <summary>
    /// The explicit cast to double sends the call to the imported double cos. Without it, the call
    /// would resolve to the cos(float) overload below, which calls cosf again and never ends.
    /// </summary>
    public static float cosf(float value)
    {
        return (float)cos((double)value);
    }

    /// <summary>
    /// fabs has only the double import, so the float converts implicitly and no cast is needed. The
    /// same is not true of cos, sin and sqrt.
    /// </summary>
    public static float fabsf(float value)
    {
        return (float)fabs(value);
    }

    public static float sinf(float value)
    {
        return (float)sin((double)value);
    }

    public static float sqrtf(float value)
    {
        return (float)sqrt((double)value);
    }

    public static float abs(float value)
    {
        return fabsf(value);
    }

    /// <summary>
    /// These float overloads forward to the f-suffixed wrappers, so callers passing a float get a
    /// float back. Callers passing a double, as in my_rotate, reach the imported double versions
    /// directly.
    /// </summary>
    public static float cos(float value)
    {
        return cosf(value);
    }

    public static float sin(float value)
    {
        return sinf(value);
    }

    public static float sqrt(float value)
    {
        return sqrtf(value);
    }

    /// <summary>
    /// Returns the pointer unchanged and writes nothing into the matrix.
    /// </summary>
    public static D3DXMATRIX* d3dxmatrix(D3DXMATRIX* b) => b;

    /// <summary>
    /// Fills b in place and returns it, so a vector can be built and passed in one expression.
    /// d3dxvector3 works the same way.
    /// </summary>
    public static D3DXVECTOR2* d3dxvector2(D3DXVECTOR2* b, float x, float y)
    {
        b->x = x;
        b->y = y;
        return b;
    }

    public static D3DXVECTOR3* d3dxvector3(D3DXVECTOR3* b, float x, float y, float z)
    {
        b->x = x;
        b->y = y;
        b->z = z;
        return b;
    }

    public static void debugprint(sbyte* info)
    {
    }

    /// <summary>
    /// Stores the current multimedia-timer millisecond count as the base that Getcurrenttime and
    /// Getframetime measure from.
    /// </summary>
    public static void Inittimer()
    {
        global_current_time = timeGetTime();
    }

    public static uint Getcurrenttime()
    {
        // The subtraction is unsigned, so it still yields the right elapsed milliseconds when
        // timeGetTime wraps past its maximum.
        return timeGetTime() - global_current_time;
    }

    /// <summary>
    /// Returns 1 at most once per 33 ms and rebases the timer when it does. For example, with a
    /// base of 1000 and a current time of 1040, elapsed is 40, the base becomes about 1040 and the
    /// method returns 1. A call at 1020 returns 0 and leaves the base alone.
    /// </summary>
    public static int Getframetime()
    {
        uint elapsed = Getcurrenttime();
        int result;
        if (elapsed >= 33)
        {
            // The base is read again from timeGetTime rather than advanced by 33, so the extra 7
            // ms in the example above is not carried into the next frame.
            global_current_time = timeGetTime();
            result = 1;
        }
        else
        {
            result = 0;
        }
        return result;
    }

    /// <summary>
    /// Claims the first of total slots whose owner is 0 and fills it from the script and the
    /// arguments. If every slot is taken, nothing happens. The owner passed in must be nonzero;
    /// otherwise the slot still looks free to the next call.
    /// </summary>
    public static void create_obj(int scriptnumber, _OBJECT* newobj, _SCRIPT* original, int x, int y, int total, int owner, float rate, int dir, int hp)
    {
        int i = 0;
        while (i < total)
        {
            // Only the fields assigned below are reset. Others, such as zoomrate, counter,
            // hitstop, hptime and hpmax, keep whatever the slot held before, which initobject may
            // have set.
            if (newobj[i].owner == 0)
            {
                newobj[i].owner = owner;
                newobj[i].type = original->type;
                newobj[i].pat = original->imagenum;
                newobj[i].x = x;
                newobj[i].y = y;
                // The script pointer itself is stored, reinterpreted as an ABLITY pointer, so the
                // script memory must outlive the object.
                newobj[i].ablility = (ABLITY*)original;
                newobj[i].act = 0;
                newobj[i].bossflag = 0;
                newobj[i].hitobj = -1;
                newobj[i].nextact = -1;
                newobj[i].oldactnum = -1;
                newobj[i].wait = 0;
                newobj[i].normalmovecount = 0;
                newobj[i].clippingflag = 0;
                newobj[i].shotjamp = 0;
                newobj[i].rate = rate;
                newobj[i].avec = dir;
                newobj[i].zoomx = 0f;
                newobj[i].zoomy = 0f;
                newobj[i].mygauge = hp;
                newobj[i].flag = 0;
                newobj[i].x2 = 0;
                newobj[i].y2 = 0;
                newobj[i].imagecount = original->drawpri;
                newobj[i].number = scriptnumber;
                return;
            }

            i++;
        }
    }

    public static void set_rand(uint seed)
    {
        now_rand_seed = seed;
    }

    /// <summary>
    /// A linear congruential step on a 32-bit unsigned seed whose multiplication wraps modulo 2^32.
    /// It returns (seed / 65535) % 32768, which lies in 0..32767. For example, after set_rand(1)
    /// the seed becomes 1103527590, and 1103527590 / 65535 = 16838, so the method returns 16838.
    /// </summary>
    public static uint random()
    {
        now_rand_seed *= 1103515245;
        now_rand_seed += 12345;
        return now_rand_seed / 65535 % 32768;
    }

    /// <summary>
    /// Takes use from the gauge and returns the fraction actually paid. With a gauge of 10 and a
    /// use of 4, the gauge becomes 6 and the method returns 1. With a gauge of 3 and a use of 4, it
    /// returns 0.75 and the gauge becomes 0.
    /// </summary>
    public static float gethosei(float* gauge, float use)
    {
        float remain = *gauge;
        float result;
        if (remain >= use)
        {
            *gauge = remain - use;
            result = 1f;
        }
        else
        {
            // This branch is reached only when use is 0 and the gauge is negative. The gauge is
            // clamped to 0 and a fixed 0.01 is returned instead of dividing by zero.
            if (use == 0)
            {
                *gauge = 0f;
                result = 0.01f;
            }
            else
            {
                result = remain / use;
                *gauge = 0f;
            }
        }
        return result;
    }

    /// <summary>
    /// Advances every active command entry by one frame of input in key and returns the number of
    /// the command that completed. It returns -1 if none completed. When several entries complete
    /// in the same call, the later one in the table wins. The sw argument, 1 or 2, chooses which of
    /// the two cttime/cttype/ctlevel buffers the call reads and writes.
    /// </summary>
    public static int checkcontrol(int key, _CONT* ctr, int total, int inflag, int chlevel, int myx, int myy, int ex, int ey, float* mygauge, int* mpflag, int* dir, int sw)
    {
        int level = 0;
        int i;
        int j;
        int result = -1;
        int disty;
        int distx;
        if (myx <= ex)
        {
            distx = ex - myx;
        }
        else
        {
            distx = myx - ex;
        }
        if (myy <= ey)
        {
            disty = ey - myy;
        }
        else
        {
            disty = myy - ey;
        }
        i = 0;
        while (i < total)
        {
            // An entry whose flag is -1 is skipped entirely and keeps its progress counters.
            if (ctr[i].flag != -1)
            {
                // Leaving the range cancels any partly entered sequence. Distances equal to the
                // range still count as inside.
                if (ctr[i].range_x < distx || ctr[i].range_y < disty)
                {
                    ctr[i].conti = 0;
                    ctr[i].contiON = 0;
                }
                else
                {
                    // conti counts the frames since the last accepted step and contiON is the
                    // current step index. A step can be entered only once conti reaches getframe
                    // for that step. If conti also reaches pushframe, the sequence drops back to
                    // step 0 before the key test.
                    ctr[i].conti = ctr[i].conti + 1;
                    if (ctr[i].conti >= ctr[i].getframe[ctr[i].contiON])
                    {
                        if (ctr[i].conti >= ctr[i].pushframe[ctr[i].contiON])
                        {
                            ctr[i].conti = 0;
                            ctr[i].contiON = 0;
                        }
                        // A step is accepted when the key bits selected by dirFlag equal forcekey
                        // for that step. For example, with dirFlag 3 and forcekey 2, a key of 6
                        // matches and a key of 7 does not.
                        if ((key & ctr[i].dirFlag[ctr[i].contiON]) == ctr[i].forcekey[ctr[i].contiON])
                        {
                            ctr[i].conti = 0;
                            ctr[i].contiON = ctr[i].contiON + 1;
                        }
                        if ((ctr[i].flag & inflag) == ctr[i].flag)
                        {
                            // A forcekey of 0xFFFF at the current step marks the end of a
                            // sequence, so reaching it means the command was fully entered.
                            if (ctr[i].forcekey[ctr[i].contiON] == 0xFFFF)
                            {
                                // The completed command is recorded with a ten-call lifetime,
                                // whether or not the level and gauge checks below succeed. The
                                // fallback after the loop can then return it on later calls.
                                if (sw == 1)
                                {
                                    cttime1 = 10;
                                    cttype1 = ctr[i].number;
                                    ctlevel1 = ctr[i].chlevel;
                                }
                                if (sw == 2)
                                {
                                    cttime2 = 10;
                                    cttype2 = ctr[i].number;
                                    ctlevel2 = ctr[i].chlevel;
                                }
                                if (chlevel <= ctr[i].chlevel)
                                {
                                    if (ctr[i].chlevel != -1)
                                    {
                                        // The command is returned only if the gauge covers its
                                        // cost. A cost of zero or less is returned without
                                        // charging the gauge.
                                        if (ctr[i].consume <= *mygauge)
                                        {
                                            if (ctr[i].consume > 0)
                                            {
                                                *mygauge -= ctr[i].consume;
                                                *mpflag = 0;
                                            }
                                            result = ctr[i].number;
                                            ctr[i].conti = 0;
                                            ctr[i].contiON = 0;
                                            level = ctr[i].chlevel;
                                        }
                                        // Resets every entry whose chlevel is at or below level,
                                        // so weaker sequences sharing the same keys start over.
                                        // When the gauge check failed, level is still 0, and only
                                        // entries at level 0 or below are reset.
                                        j = 0;
                                        while (j < total)
                                        {
                                            if (ctr[j].chlevel <= level)
                                            {
                                                ctr[j].conti = 0;
                                                ctr[j].contiON = 0;
                                            }
                                            j++;
                                        }
                                    }
                                }
                                if (chlevel == ctr[i].special_level)
                                {
                                    if (ctr[i].special_level != -1)
                                    {
                                        if (ctr[i].consume <= *mygauge)
                                        {
                                            if (ctr[i].consume > 0)
                                            {
                                                *mygauge -= ctr[i].consume;
                                                *mpflag = 0;
                                            }
                                            result = ctr[i].number;
                                            level = ctr[i].special_level;
                                            ctr[i].conti = 0;
                                            ctr[i].contiON = 0;
                                        }
                                        j = 0;
                                        while (j < total)
                                        {
                                            if (ctr[j].chlevel <= level)
                                            {
                                                ctr[j].conti = 0;
                                                ctr[j].contiON = 0;
                                            }
                                            j++;
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }
            i++;
        }
        // Both buffers count down once per call, whichever sw was passed, and stop at 0.
        cttime1 = cttime1 - 1;
        if (cttime1 < 0)
        {
            cttime1 = 0;
        }
        cttime2 = cttime2 - 1;
        if (cttime2 < 0)
        {
            cttime2 = 0;
        }
        // When nothing completed this call, the recorded command is returned if chlevel still
        // matches and time remains. No gauge is charged here. A command recorded at 10 drops to 9
        // in the same call, so it stays available through the eighth following call.
        if (result == -1)
        {
            if (sw == 1 && chlevel == ctlevel1 && ctlevel1 != -1 && cttime1 > 0)
            {
                result = cttype1;
            }
            if (sw == 2 && chlevel == ctlevel2 && ctlevel2 != -1 && cttime2 > 0)
            {
                result = cttype2;
            }
        }
        return result;
    }

    /// <summary>
    /// Clears each capture entry and sets dir to 1, which draw_zanzou treats as the first draw
    /// mode.
    /// </summary>
    public static void initcapture(_CAPTURETYPE* cap, int total)
    {
        int i = 0;
        while (i < total)
        {
            cap[i].x = 0;
            cap[i].y = 0;
            cap[i].stock = 0;
            cap[i].dir = 1;
            i++;
        }
    }

    /// <summary>
    /// Resets one object to defaults, including owner 0, which marks it free for create_obj. It
    /// takes its ability pointer from script[0], so the script array must hold at least one entry.
    /// </summary>
    public static void initobject(_OBJECT* obj, _SCRIPT** script, int x, int y, int dir)
    {
        obj->pat = 0;
        obj->type = 0;
        obj->flag = 0;
        obj->avec = dir;
        obj->x = x;
        obj->y = y;
        obj->zoomx = 0f;
        obj->zoomy = 0f;
        obj->normalmovecount = 0;
        obj->hitobj = -1;
        obj->wait = 0;
        obj->bossflag = 0;
        obj->ablility = (ABLITY*)(*script);
        obj->number = 0;
        obj->act = 0;
        obj->clippingflag = 0;
        obj->zoomrate = 1f;
        obj->counter = 0;
        obj->health = 0;
        obj->shotcount = 0;
        obj->shotjamp = 0;
        obj->spz = 0;
        obj->rate = 1f;
        obj->owner = 0;
        obj->mygauge = 0;
        obj->imagecount = 0;
        obj->animecount = 0;
        obj->hptime = 50f;
        obj->hpmax = 128f;
        obj->time = 0;
        obj->max = -1;
        obj->hitstop = 0;
        obj->movegauge = 255;
        obj->drawcolor = 16777215;
        obj->erealcount = 0;
        obj->erealcountpos = 0;
        obj->x2 = 0;
        obj->y2 = 0;
    }

    /// <summary>
    /// Each init routine nulls every pointer so that the matching free routine can tell empty
    /// entries from allocated ones.
    /// </summary>
    public static void initapath(_APATH* apath, int total)
    {
        int i = 0;
        while (i < total)
        {
            apath[i].pData = null;
            i++;
        }
    }

    /// <summary>
    /// Frees each non-null pData and sets it to null, so calling this twice frees nothing the
    /// second time.
    /// </summary>
    public static void freeapath(_APATH* apath, int total)
    {
        int i = 0;
        while (i < total)
        {
            if (apath[i].pData != null)
            {
                free(apath[i].pData);
                apath[i].pData = null;
            }
            i++;
        }
    }

    public static void initscript(_SCRIPT** script, int total)
    {
        int i = 0;
        while (i < total)
        {
            script[i] = null;
            i++;
        }
    }

    public static void freescript(_SCRIPT** script, int total)
    {
        int i = 0;
        while (i < total)
        {
            if (script[i] != null)
            {
                free(script[i]);
                script[i] = null;
            }
            i++;
        }
    }

    /// <summary>
    /// Rotates the point by rot degrees about the origin. Both results are computed from the
    /// original x and y before either is written back. For example, rot 90 turns (1, 0) into about
    /// (0, 1).
    /// </summary>
    public static void my_rotate(int rot, float* x, float* y)
    {
        float newx = (float)(*x * cos(rot * 3.1415926 / 180) - *y * sin(rot * 3.1415926 / 180));
        float newy = (float)(*x * sin(rot * 3.1415926 / 180) + *y * cos(rot * 3.1415926 / 180));
        *x = newx;
        *y = newy;
    }

    /// <summary>
    /// Draws num one digit at a time from the lowest digit, starting at x and stepping left by
    /// pitch. For example, 305 at x 100 with pitch 10 puts 5 at 100, 0 at 90 and 3 at 80. A num of
    /// 0 still draws one digit because the test comes after drawing.
    /// </summary>
    public static void putnumber(int x, int y, int num, stype* sp, int start, int pitch, int zoomx, int zoomy)
    {
        while (true)
        {
            int digit = num % 10;
            // Each digit selects sprite start + digit. The zoom arguments are percentages scaled
            // by 2, so a zoom of 50 draws at scale 1.0.
            putsprite(&sp[start + digit], x, y, (float)(2.0 * zoomx / 100.0), (float)(2.0 * zoomy / 100.0), 0, 0xFFFFFFFFu, 1, 0);
            num /= 10;
            x = x - pitch;
            if (num <= 0)
            {
                break;
            }
        }
    }

    /// <summary>
    /// Scans the first 200 offsets of buf for a fixed four-byte marker and returns a pointer just
    /// past it, or null if it is not found. Reads can reach buf[202], so buf must be at least that
    /// long.
    /// </summary>
    public static byte* searchIDAT(byte* buf)
    {
        int i = 0;
        while (i < 200)
        {
            if (buf[i] == 73 && buf[i + 1] == 68 && buf[i + 2] == 65 && buf[i + 3] == 84)
            {
                return &buf[i + 4];
            }
            i++;
        }
        return null;
    }

    public static byte* searchPLTE(byte* buf)
    {
        int i = 0;
        while (i < 200)
        {
            if (buf[i] == 80 && buf[i + 1] == 76 && buf[i + 2] == 84 && buf[i + 3] == 69)
            {
                return &buf[i + 4];
            }
            i++;
        }
        return null;
    }

    /// <summary>
    /// Copies 772 bytes from pal over the bytes that follow the marker found in buf. If the marker
    /// is absent, buf is left unchanged.
    /// </summary>
    public static void loadpalette(byte* buf, byte* pal)
    {
        int i;
        byte* plte;
        plte = searchPLTE(buf);
        if (plte != null)
        {
            i = 0;
            while (i < 772)
            {
                plte[i] = pal[i];
                i++;
            }
        }
    }

    public static void initsprite(stype* sp, int number)
    {
        int i = 0;
        while (i < number)
        {
            sp[i].p = null;
            i++;
        }
    }

    /// <summary>
    /// Frees each non-null sprite pointer and nulls it, so initsprite must have run first on a
    /// fresh array.
    /// </summary>
    public static void freesprite(stype* sp, int number)
    {
        int i = 0;
        while (i < number)
        {
            if (sp[i].p != null)
            {
                free(sp[i].p);
                sp[i].p = null;
            }
            i++;
        }
    }

    /// <summary>
    /// Returns the sum of bits 16, 32, 64 and 128 of counter, which equals counter &amp; 240. For
    /// example, 0x35 gives 48.
    /// </summary>
    public static int countpresskey(int counter) {
        return (counter & 16) + (counter & 32) + (counter & 64) + (counter & 128);
    }

    /// <summary>
    /// Writes the object's position, image and direction into a 15-entry ring at capindex, then
    /// advances capindex modulo 15. While global_pause is 1, nothing is recorded and the index
    /// stays put.
    /// </summary>
    public static void capture_pos(_CAPTURETYPE* pcap, int* capindex, _OBJECT* pobj) {
        if (global_pause == 1) {
            return;
        }
        pcap[*capindex].x = pobj->x;
        pcap[*capindex].y = pobj->y;
        pcap[*capindex].stock = pobj->imagecount;
        pcap[*capindex].dir = pobj->avec;
        *capindex = (*capindex + 1) % 15;
    }

    /// <summary>
    /// Draws three entries from the ring, at index, index + 5 and index + 10 modulo 15. For
    /// example, index 12 draws entries 12, 2 and 7. Each uses scale 2.4 and is shifted left by
    /// scrollx, and a dir of 1 selects draw mode 1 while any other dir selects mode 2.
    /// </summary>
    public static void draw_zanzou(stype* sp, _CAPTURETYPE* pcap, int index, uint col) {
        int pos = index;
        int count = 0;
        while (count < 15) {
            int mode;
            if (pcap[pos].dir == 1) {
                mode = 1;
            } else {
                mode = 2;
            }
            putsprite(&sp[pcap[pos].stock], pcap[pos].x - scrollx, pcap[pos].y, 2.4f, 2.4f, 0, col, mode, 0);
            pos = (pos + 5) % 15;
            count = count + 5;
        }
    }

    public static void init_vscript(_VSCRIPTTYPE* vsc, int total) {
        int i = 0;
        while (i < total) {
            vsc[i].use = 255;
            vsc[i].scenestatus = 0;
            i++;
        }
    }

    /// <summary>
    /// Resets the story counters and sets runstate to 1. It always returns true.
    /// </summary>
    public static bool init_storymode(int num) {
        storyindex = 0;
        storynum = num;
        storyrunmode = 0;
        runstate = 1;
        storystatus = 0;
        return true;
    }

    public static int net_check() {
        return global_netswitch;
    }

    public static int get_connect_num() {
        return id_index;
    }

    public static int get_server_clientmode() {
        return netmode;
    }

    /// <summary>
    /// Ignores mode and always returns 1.
    /// </summary>
    public static int opensession(int mode) {
        return 1;
    }

    /// <summary>
    /// Rotates each cell's points by a fixed angle of about 0.384 radians (about 22 degrees) and
    /// writes them into the next cell of the 16-cell ring. Each next cell is overwritten before its
    /// own turn, so cell k ends up holding cell 0's original points rotated k times. Cell 0
    /// receives sixteen rotations at the last step, and every z value becomes cell 0's.
    /// </summary>
    public static void shift_body(_POLYCELTYPE* ppl) {
        int i = 0;
        while (i < 16) {
            int next = (i + 1) % 16;
            ppl[i].temp_x1 = (float)(ppl[i].x1 * cos(0.3839724288888889) - ppl[i].y1 * sin(0.3839724288888889));
            ppl[i].temp_y1 = (float)(ppl[i].x1 * sin(0.3839724288888889) + ppl[i].y1 * cos(0.3839724288888889));
            ppl[i].temp_x2 = (float)(ppl[i].x2 * cos(0.3839724288888889) - ppl[i].y2 * sin(0.3839724288888889));
            ppl[i].temp_y2 = (float)(ppl[i].x2 * sin(0.3839724288888889) + ppl[i].y2 * cos(0.3839724288888889));
            // The temp fields keep each cell's rotated values. z is copied unchanged because the
            // rotation is about the z axis.
            ppl[i].temp_z1 = ppl[i].z1;
            ppl[i].temp_z2 = ppl[i].z2;
            ppl[next].x2 = ppl[i].temp_x2;
            ppl[next].y2 = ppl[i].temp_y2;
            ppl[next].x1 = ppl[i].temp_x1;
            ppl[next].y1 = ppl[i].temp_y1;
            ppl[next].z2 = ppl[i].temp_z2;
            ppl[next].z1 = ppl[i].temp_z1;
            i++;
        }
    }

    public static void transmes() {
    }

    /// <summary>
    /// Resets the shared play pointer to 0, then clears se and p for each of the max entries. The
    /// transmes call does nothing. The method always returns 1.
    /// </summary>
    public static int init_voice(vtp* dd, int max) {
        nowplayptr = 0;
        int i = 0;
        while (i < max) {
            transmes();
            dd[i].se = 0;
            dd[i].p = null;
            i++;
        }
        return 1;
    }
}
