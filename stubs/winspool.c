/* Stand-in for Windows' print spooler (winspool.drv): EnumPortsA at level 2 only. The ports are
   the lines of the file "ports" in the folder that WINDIR names; no file means no ports. */
#include <errno.h>
#include <stdio.h>
#include <stdlib.h>
#include <string.h>

typedef struct
{
    char *pPortName;
    char *pMonitorName;
    char *pDescription;
    int fPortType;
    int Reserved;
} PORT_INFO_2;

#define ERROR_INSUFFICIENT_BUFFER 122

int EnumPortsA(const char *name, int level, unsigned char *ports, int cbBuf, int *pcbNeeded, int *pcReturned)
{
    char path[4096], *names[1024], *line = NULL;
    size_t cap = 0;
    int count = 0, needed = 0, i;
    const char *windir = getenv("WINDIR");
    FILE *f;

    snprintf(path, sizeof path, "%s/ports", windir ? windir : ".");
    f = fopen(path, "r");
    while (f && count < 1024 && getline(&line, &cap, f) > 0)
    {
        line[strcspn(line, "\r\n")] = 0;
        if (*line)
        {
            names[count] = strdup(line);
            needed += sizeof(PORT_INFO_2) + strlen(line) + 1;
            count++;
        }
    }
    if (f)
    {
        fclose(f);
    }
    free(line);

    *pcbNeeded = needed;
    *pcReturned = 0;
    if (cbBuf < needed)
    {
        for (i = 0; i < count; i++)
        {
            free(names[i]);
        }
        errno = ERROR_INSUFFICIENT_BUFFER;
        return 0;
    }
    /* The records come first, back to back, then the strings they point to. */
    char *text = (char *)ports + count * sizeof(PORT_INFO_2);
    for (i = 0; i < count; i++)
    {
        PORT_INFO_2 *record = (PORT_INFO_2 *)ports + i;
        memset(record, 0, sizeof *record);
        record->pPortName = strcpy(text, names[i]);
        text += strlen(names[i]) + 1;
        free(names[i]);
    }
    *pcReturned = count;
    return 1;
}
