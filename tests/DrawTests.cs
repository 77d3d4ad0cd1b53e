/*
 * Checks what putnumber and draw_zanzou draw by pointing Module.sprite at a local ID3DXSprite that
 * records each draw's texture, matrix and colour. Each stype points at its own texture element, so
 * a drawn texture pointer tells which sprite index was used. _41 and _42 are the position, and _11
 * and _22 the zoom as putsprite sets it. The draws list grows with NativeMemory.Realloc, so each
 * test frees it.
 */
using System.Runtime.InteropServices;
using Xunit;

public unsafe class DrawTests
{
    [Fact]
    public void putnumber_draws_digits_right_to_left()
    {
        IDirect3DTexture9* textures = stackalloc IDirect3DTexture9[12];
        stype* sp = stackalloc stype[12];
        for (int i = 0; i < 12; i++)
        {
            sp[i].p = &textures[i];
        }
        ID3DXSprite sprite = default;
        Module.sprite = &sprite;
        // 120 with first sprite 2 and spacing 16 gives digits 0, 2, 1 from right to left: sprites
        // 2, 4, 3 at x 100, 84, 68. Arguments 100 and 50 come out as zoom 2 and 1.
        Module.putnumber(100, 50, 120, sp, 2, 16, 100, 50);
        Assert.Equal(3, sprite.drawcount);
        int* digits = stackalloc int[3] { 0, 2, 1 };
        for (int i = 0; i < 3; i++)
        {
            Assert.True(sprite.draws[i].texture == &textures[2 + digits[i]]);
            Assert.Equal(100f - 16 * i, sprite.draws[i].transform._41);
            Assert.Equal(50f, sprite.draws[i].transform._42);
            Assert.Equal(2f, sprite.draws[i].transform._11);
            Assert.Equal(1f, sprite.draws[i].transform._22);
            Assert.Equal(0xFFFFFFFFu, sprite.draws[i].color);
        }
        // Zero still draws one digit; the recorder isn't cleared, so this is draw 3.
        Module.putnumber(100, 50, 0, sp, 2, 16, 100, 100);
        Assert.Equal(4, sprite.drawcount);
        Assert.True(sprite.draws[3].texture == &textures[2]);
        NativeMemory.Free(sprite.draws);
    }

    [Fact]
    public void draw_zanzou_draws_three_captures_5_apart_and_mirrors_dir_other_than_1()
    {
        IDirect3DTexture9* textures = stackalloc IDirect3DTexture9[15];
        stype* sp = stackalloc stype[15];
        _CAPTURETYPE* cap = stackalloc _CAPTURETYPE[15];
        int index = 0;
        _OBJECT obj = default;
        Module.global_pause = 0;
        for (int i = 0; i < 15; i++)
        {
            sp[i].p = &textures[i];
            obj.x = 10 * i;
            obj.y = i;
            obj.imagecount = i;
            obj.avec = i % 2 == 0 ? 1 : -1;
            Module.capture_pos(cap, &index, &obj);
        }
        ID3DXSprite sprite = default;
        Module.sprite = &sprite;
        Module.scrollx = 3;
        // Expected draws: slots 2, 7 and 12, each shifted left by scrollx 3, at zoom 2.4, and
        // mirrored where dir is -1.
        Module.draw_zanzou(sp, cap, 2, 0x80FFFFFFu);
        Module.scrollx = 0;
        Assert.Equal(3, sprite.drawcount);
        int* slots = stackalloc int[3] { 2, 7, 12 };
        for (int i = 0; i < 3; i++)
        {
            int slot = slots[i];
            Assert.True(sprite.draws[i].texture == &textures[slot]);
            Assert.Equal(10f * slot - 3, sprite.draws[i].transform._41);
            Assert.Equal(slot, sprite.draws[i].transform._42);
            Assert.Equal(slot % 2 == 0 ? 2.4f : -2.4f, sprite.draws[i].transform._11);
            Assert.Equal(2.4f, sprite.draws[i].transform._22);
            Assert.Equal(0x80FFFFFFu, sprite.draws[i].color);
        }
        NativeMemory.Free(sprite.draws);
    }
}
