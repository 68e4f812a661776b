/* Stand-in for Windows' SetupAPI (setupapi.dll): SetupCopyOEMInf only, which copies the INF into
   the INF folder under WINDIR, keeping its file name. */
#include <errno.h>
#include <stdio.h>
#include <stdlib.h>
#include <string.h>
#include <sys/stat.h>

#define ERROR_FILE_NOT_FOUND 2

int SetupCopyOEMInf(const char *sourceInf, const char *mediaLocation, int mediaType, int copyStyle,
    char *destName, int destNameSize, int *requiredSize, char **destNameComponent)
{
    char dest[4096], buffer[4096];
    const char *base = strrchr(sourceInf, '/');
    size_t n;
    FILE *in = fopen(sourceInf, "rb"), *out;

    if (!in)
    {
        errno = ERROR_FILE_NOT_FOUND;
        return 0;
    }
    snprintf(dest, sizeof dest, "%s/INF", getenv("WINDIR"));
    mkdir(dest, 0755);
    snprintf(dest + strlen(dest), sizeof dest - strlen(dest), "/%s", base ? base + 1 : sourceInf);
    out = fopen(dest, "wb");
    while (out && (n = fread(buffer, 1, sizeof buffer, in)) > 0)
    {
        fwrite(buffer, 1, n, out);
    }
    fclose(in);
    if (!out)
    {
        return 0;
    }
    fclose(out);
    return 1;
}
