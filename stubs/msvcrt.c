/* Stand-in for msvcrt.dll, the Windows C runtime. It has no code of its own: it is linked
   against the system C library and libm, so the loader finds cos, sin, sqrt, fabs, malloc, free
   and the other C functions that Module imports from it there. */
