/*
 * Stand-in for the device libraries InitialDll.dll and NN3DllsForN2KUploader.dll, built into
 * libInitialDll.so and libNN3DllsForN2KUploader.so beside IUploader.exe. There is no device
 * here: each call writes one line to the file named by STUB_LOG (standard output when unset),
 * and nothing is really rebooted or shut down. Only the calls that DllAccess makes are here.
 */
#include <stdio.h>
#include <stdlib.h>
#include <string.h>

enum { WS_NONE = 0, WS_FALSE = 2, PRODUCT_IS_OWN = 2 };

typedef struct
{
    unsigned char UniqueID[8];
    char ProductName[33];
    char Nickname[33];
    char PresentVersion[33];
    unsigned char IsMyProduct;
    unsigned char IpAddress[4];
} PRODUCT;

static void stub_log(const char *line)
{
    const char *path = getenv("STUB_LOG");
    FILE *f = (path != NULL && *path != '\0') ? fopen(path, "a") : stdout;
    if (f == NULL)
    {
        return;
    }
    fprintf(f, "%s\n", line);
    if (f == stdout)
    {
        fflush(f);
    }
    else
    {
        fclose(f);
    }
}

int InitialNN3Dlls(const unsigned char *host, const unsigned char *ip, const unsigned char *bkpath)
{
    char line[128];
    int n = 0;
    (void)bkpath;
    /* The name comes without a terminating NUL: it ends at the first byte that is not text. */
    while (n < 0x20 && host[n] >= 0x20 && host[n] < 0x7f)
    {
        n++;
    }
    snprintf(line, sizeof line, "InitialNN3Dlls %.*s %u.%u.%u.%u", n, (const char *)host, ip[0], ip[1], ip[2], ip[3]);
    stub_log(line);
    return 1;
}

int GetNumOfProduct(void)
{
    stub_log("GetNumOfProduct");
    return getenv("STUB_OWN_PRODUCT") != NULL ? 1 : 0;
}

int GetProduct(int instance, PRODUCT *product)
{
    char line[64];
    const char *own = getenv("STUB_OWN_PRODUCT");
    snprintf(line, sizeof line, "GetProduct %d", instance);
    stub_log(line);
    if (own == NULL || instance != 0)
    {
        return 0;
    }
    memset(product, 0, sizeof *product);
    strncpy(product->ProductName, own, sizeof product->ProductName - 1);
    product->IsMyProduct = PRODUCT_IS_OWN;
    return 1;
}

int GetConetctProductInfo(const unsigned char *uniqueID)
{
    char line[64];
    int i;
    int n = snprintf(line, sizeof line, "GetConetctProductInfo");
    for (i = 0; i < 8; i++)
    {
        n += snprintf(line + n, sizeof line - n, " %02X", uniqueID[i]);
    }
    stub_log(line);
    return 1;
}

void ShutdownDll(int status)
{
    char line[64];
    snprintf(line, sizeof line, "ShutdownDll %d", status);
    stub_log(line);
}

void SleepSystem(void)
{
    stub_log("SleepSystem");
}

void RebootSystem(void)
{
    stub_log("RebootSystem");
}

int WSGetOSPGNumber(unsigned char *osnum, int size)
{
    const char *number = getenv("STUB_OSPG_NUMBER");
    char line[64];
    int i;
    snprintf(line, sizeof line, "WSGetOSPGNumber %d", size);
    stub_log(line);
    if (number == NULL)
    {
        return WS_FALSE;
    }
    /* UTF-16LE, within the buffer's size. */
    for (i = 0; number[i] != '\0' && 2 * i + 1 < size; i++)
    {
        osnum[2 * i] = (unsigned char)number[i];
        osnum[2 * i + 1] = 0;
    }
    return WS_NONE;
}
