/*
 * Stand-in for the few Windows API functions the program calls through DllImport (user32.dll:
 * ShowWindow, SendMessage, LoadString; uxtheme.dll: SetWindowTheme; gdi32.dll:
 * AddFontMemResourceEx; kernel32: LoadLibrary), which Mono does not have. Built into libwinapi.so
 * beside the program and reached through the <dllmap> lines of App.config. Each answers as the
 * Windows call does when it succeeds, and does nothing else: the windows are Mono's own, and the
 * fonts are loaded by the PrivateFontCollection after the call.
 */
#include <stdint.h>

/* BOOL ShowWindow(HWND hWnd, int nCmdShow): non-zero, the window was visible before. */
int32_t ShowWindow(void *hWnd, int32_t nCmdShow)
{
    return 1;
}

/* LRESULT SendMessage(HWND, UINT, WPARAM, LPARAM): the header messages answer non-zero (TRUE or
 * a handle), and lParam (an HDITEM for HDM_GETITEM/HDM_SETITEM) is left as it is. */
intptr_t SendMessage(void *hWnd, uint32_t msg, intptr_t wParam, void *lParam)
{
    return 1;
}

/* int LoadString(HINSTANCE, UINT, LPTSTR, int): an empty caption of length 0 (Mono marshals the
 * CharSet.Auto buffer as UTF-8 here). */
int32_t LoadString(void *hInstance, uint32_t uID, char *lpBuffer, int32_t nBufferMax)
{
    if (lpBuffer != 0 && nBufferMax > 0)
    {
        lpBuffer[0] = 0;
    }
    return 0;
}

/* HRESULT SetWindowTheme(HWND, LPCWSTR, LPCWSTR): S_OK. */
int32_t SetWindowTheme(void *hWnd, const void *pszSubAppName, const void *pszSubIdList)
{
    return 0;
}

/* HANDLE AddFontMemResourceEx(PVOID, DWORD, PVOID, DWORD *): a non-null handle, one font. */
void *AddFontMemResourceEx(void *pbFont, uint32_t cbFont, void *pdv, uint32_t *pcFonts)
{
    if (pcFonts != 0)
    {
        *pcFonts = 1;
    }
    return (void *)1;
}

/* HMODULE LoadLibrary(LPCSTR): a non-null module handle. */
void *LoadLibrary(const char *lpFileName)
{
    return (void *)1;
}
