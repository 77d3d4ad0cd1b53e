// Calls the library as the game's main loop would: command input, a drawn score, a rotation.
internal static unsafe class Example
{
    private static void Main()
    {
        // Down, then down-forward, then the end of the sequence: command 1.
        _CONT command = default;
        // Step i of the command uses entry i of the fixed arrays: key 2, then key 6, each with
        // pushframe 10; forcekey 0xFFFF in entry 2 ends the list.
        command.number = 1;
        command.range_x = 200;
        command.range_y = 200;
        command.chlevel = 1;
        command.special_level = -1;
        command.dirFlag[0] = 0xF;
        command.forcekey[0] = 2;
        command.pushframe[0] = 10;
        command.dirFlag[1] = 0xF;
        command.forcekey[1] = 6;
        command.pushframe[1] = 10;
        command.forcekey[2] = 0xFFFF;
        // 0 is no key; checkcontrol gives -1 until a command completes, so the loop stops at the
        // first other value.
        int* keys = stackalloc int[3] { 2, 6, 0 };
        float gauge = 0f;
        int mpflag = 0;
        int dir = 1;
        for (int frame = 0; frame < 3; frame++)
        {
            int fired = Module.checkcontrol(keys[frame], &command, 1, 0, 1, 100, 0, 150, 0, &gauge, &mpflag, &dir, 1);
            if (fired != -1)
            {
                System.Console.WriteLine("frame " + frame + ": command " + fired);
                break;
            }
        }

        // A score of 305 with digit sprites 0..9, through the D3DX stand-in.
        IDirect3DTexture9* digits = stackalloc IDirect3DTexture9[10];
        stype* sp = stackalloc stype[10];
        for (int i = 0; i < 10; i++)
        {
            sp[i].p = &digits[i];
        }
        ID3DXSprite sprite = default;
        Module.sprite = &sprite;
        // Sprite 0 is digit 0, so texture - digits below is the digit. By the pattern DrawTests
        // checks, 305 is drawn right to left: 5 at x 300, 0 at 284 and 3 at 268.
        Module.putnumber(300, 20, 305, sp, 0, 16, 100, 100);
        for (int i = 0; i < sprite.drawcount; i++)
        {
            System.Console.WriteLine("drew digit " + (sprite.draws[i].texture - digits) + " at x " + sprite.draws[i].transform._41 + ", scale " + sprite.draws[i].transform._11);
        }

        float x = 10f;
        float y = 0f;
        // my_rotate turns counterclockwise, so (10, 0) becomes about (0, 10); the format hides the
        // float error.
        Module.my_rotate(90, &x, &y);
        System.Console.WriteLine("(10, 0) rotated by 90 degrees: (" + x.ToString("0.###") + ", " + y.ToString("0.###") + ")");
    }
}
