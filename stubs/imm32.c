/* Stand-in for imm32.dll, the Windows input method manager: the functions that the IME jobs call.
   There is no input method on this machine, so no composition is ever in progress; the
   conversion and sentence status are kept as they were last set. */
#include <stdint.h>

static uint32_t conversion_status;
static uint32_t sentence_status;

int ImmReleaseContext(void *hwnd, void *context)
{
    return 1;
}

int ImmGetConversionStatus(void *context, uint32_t *conversion, uint32_t *sentence)
{
    if (conversion)
        *conversion = conversion_status;
    if (sentence)
        *sentence = sentence_status;
    return 1;
}

int ImmSetConversionStatus(void *context, uint32_t conversion, uint32_t sentence)
{
    conversion_status = conversion;
    sentence_status = sentence;
    return 1;
}

/* Copies the composition in progress into buffer; there is none, so 0 bytes. */
int32_t ImmGetCompositionStringA(void *context, uint32_t index, void *buffer, uint32_t length)
{
    return 0;
}
