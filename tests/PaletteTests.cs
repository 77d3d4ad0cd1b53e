/*
 * Runs the chunk-tag search and the palette copy on a zeroed 1024-byte buffer. Without tags both
 * searches give null and loadpalette writes nothing. With the tags in place, each search returns
 * the byte after its tag, and loadpalette copies 772 bytes there, stopping before the next byte.
 */
using Xunit;

public unsafe class PaletteTests
{
    [Fact]
    public void palette_is_swapped_after_the_PLTE_tag()
    {
        byte* png = stackalloc byte[1024];
        byte* pal = stackalloc byte[772];
        for (int i = 0; i < 1024; i++)
        {
            png[i] = 0;
        }
        for (int i = 0; i < 772; i++)
        {
            pal[i] = (byte)(i + 1);
        }
        Assert.True(Module.searchPLTE(png) == null);
        Assert.True(Module.searchIDAT(png) == null);
        Module.loadpalette(png, pal);
        Assert.Equal(0, png[37]);

        png[33] = (byte)'P';
        png[34] = (byte)'L';
        png[35] = (byte)'T';
        png[36] = (byte)'E';
        png[90] = (byte)'I';
        png[91] = (byte)'D';
        png[92] = (byte)'A';
        png[93] = (byte)'T';
        // PLTE at 33 to 36 gives 37; IDAT at 90 to 93 gives 94.
        Assert.True(Module.searchPLTE(png) == png + 37);
        Assert.True(Module.searchIDAT(png) == png + 94);
        Module.loadpalette(png, pal);
        for (int i = 0; i < 772; i++)
        {
            Assert.Equal(pal[i], png[37 + i]);
        }
        Assert.Equal(0, png[37 + 772]);
    }
}
