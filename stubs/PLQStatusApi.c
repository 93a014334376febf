/*
 * Stand-in for the printer's status library PLQStatusApi.dll, which ships only for Windows with
 * the device. It keeps a simulated printer's state in memory, per handle, and drives no device:
 * no document is scanned, printed or ejected, and no card is read. It exports the 62 entry points
 * that src/LibWrapper.cs binds, with the same signatures, and nothing else. It is not
 * thread-safe: callers make one call at a time. Built by PLQStatusApi.targets.
 */
#include <stdint.h>
#include <stdio.h>
#include <stdlib.h>
#include <string.h>

/* ErrorCode in src/AXA.cs */
#define SUCCESS 0
#define ERR_HANDLE -1
#define ERR_TYPE -2
#define ERR_ALREADY_OPEN -3
#define ERR_PARAM -4
#define ERR_BUFFER_SHORT -5
#define ERR_NOT_FOUND -6
#define ERR_LOCKED -7
#define ERR_NO_PAPER -8

#define TYPE_PRINTER 2           /* OpenType */
#define MF_BASE_VERSION01 257    /* MFBase */
#define MF_EJECT_LAST 2          /* MfEjectType runs from 0 to this */

/* The stand-in's own status word bits */
#define ASB_WAIT_DOCUMENT 0x0001 /* waiting for a document */
#define ASB_DOCUMENT_IN 0x0002   /* a document waits to be removed, until BiEjectPaper */
#define ASB_CONTINUOUS 0x0004    /* a continuous MF run goes on, until BiSCNMICRCancelFunction */

/* The statuses kept per handle, by status type, as BiGetMultiStatus hands them out */
#define STATUS_TYPE_ASB 0        /* the status word */
#define STATUS_TYPE_LOCK 1       /* 1 while this handle holds BiLockPort */
#define STATUS_TYPES 2

#define CLEAR_ALL 0              /* BiESCNClearImage flags */
#define CLEAR_MATCHING 1

#define PRODUCED_KEPT 64         /* transaction numbers of the last runs */

/* MF_Base in src/MFBase.cs, field for field */
#pragma pack(push, 1)
typedef struct
{
    int32_t iSize;
    int32_t iVersion;
    int32_t iRet;
    uint32_t dwNotifyType;
    int32_t dwTimeout;
    void *lphNotifyEvent;
    void *hProgressWnd;
    uint16_t wErrorEject;
    uint8_t bBuzzerHz[3];
    uint8_t bBuzzerCount[3];
    uint8_t bUseNVMemory;
    char cPortName[256];
    uint16_t wSuccessEject;
} MF_Base;

/* The header that every result block shares with MF_Base */
typedef struct
{
    int32_t iSize;
    int32_t iVersion;
    int32_t iRet;
} MF_Header;
#pragma pack(pop)

typedef int32_t (*Callback)(int32_t asb, const char *portName);
typedef int32_t (*MultiCallback)(uint32_t dwStatusType, uint32_t dwStatus, const char *lpcPortName);
typedef int32_t (*StatusCallback)(int32_t dwTransactionNumber, int16_t wMainStatus,
                                  int16_t wSubStatus, const char *lpcPortName);

struct image
{
    struct image *next;
    int32_t index;
    char *id;
    char *tag;
    int32_t size;
    uint8_t *data;
};

struct area
{
    int defined;
    uint16_t startX, startY, endX, endY;
};

struct printer
{
    struct printer *next;
    int32_t handle;
    char *name;
    uint32_t status[STATUS_TYPES];
    Callback callback;
    MultiCallback multiCallback;
    StatusCallback micrCallback;

    int32_t timeout;
    uint16_t errorEject, successEject;
    int32_t transaction;
    int32_t produced[PRODUCED_KEPT];
    int producedCount;

    uint8_t colorDepth, color, exOption, format, autoSize, rotate;
    int8_t threshold;
    uint16_t width, height, angle, station, horizontal, vertical;
    int32_t endorseString[3], endorseAttribute[3];
    int16_t endorseFont[3], endorseFontSize[3];
    int buffering;

    struct area areas[256];
    struct image *images;

    uint8_t *card, *stripe, *setting;
    uint32_t cardLength, stripeLength, settingLength;
};

static struct printer *printers;
static int32_t nextHandle = 1;
static int32_t lockHolder;

static struct printer *find(int32_t handle)
{
    struct printer *p = printers;
    while (p && p->handle != handle)
        p = p->next;
    return p;
}

/* Keeps a status and, when it changed, tells the callbacks registered for the handle. */
static void set_status(struct printer *p, uint32_t type, uint32_t value)
{
    if (p->status[type] == value)
        return;
    p->status[type] = value;
    if (p->multiCallback)
        p->multiCallback(type, value, p->name);
    if (type == STATUS_TYPE_ASB && p->callback)
        p->callback((int32_t)value, p->name);
}

/* Replaces a kept copy of length bytes. */
static void keep(uint8_t **kept, uint32_t *keptLength, const void *data, uint32_t length)
{
    free(*kept);
    *kept = malloc(length ? length : 1);
    if (length)
        memcpy(*kept, data, length);
    *keptLength = length;
}

static int valid_eject(uint16_t eject)
{
    return eject <= MF_EJECT_LAST;
}

static int same(const char *a, const char *b)
{
    return strcmp(a ? a : "", b ? b : "") == 0;
}

static int file_exists(const char *fileName)
{
    FILE *f = fileName ? fopen(fileName, "rb") : NULL;
    if (f)
        fclose(f);
    return f != NULL;
}

static int produced(struct printer *p, int32_t transaction)
{
    int i;
    for (i = 0; i < p->producedCount && i < PRODUCED_KEPT; i++)
        if (p->produced[i] == transaction)
            return 1;
    return 0;
}

/* Checks a result block's iSize and writes the result into its iRet. */
static int32_t answer(void *block, int32_t result)
{
    MF_Header *header = block;
    if (!header || header->iSize < (int32_t)sizeof(MF_Header))
        return ERR_PARAM;
    header->iRet = result;
    return result;
}

static int32_t run_document(int32_t iHandle, MF_Base *mf, int continuous)
{
    struct printer *p = find(iHandle);
    if (!p)
        return ERR_HANDLE;
    if (!mf || mf->iSize != (int32_t)sizeof(MF_Base) || mf->iVersion != MF_BASE_VERSION01
        || !valid_eject(mf->wErrorEject) || !valid_eject(mf->wSuccessEject))
        return ERR_PARAM;
    p->timeout = mf->dwTimeout;
    p->errorEject = mf->wErrorEject;
    p->successEject = mf->wSuccessEject;
    p->transaction++;
    p->produced[p->producedCount++ % PRODUCED_KEPT] = p->transaction;
    mf->iRet = SUCCESS;
    memset(mf->cPortName, 0, sizeof(mf->cPortName));
    strncpy(mf->cPortName, p->name, sizeof(mf->cPortName) - 1);
    set_status(p, STATUS_TYPE_ASB, ASB_DOCUMENT_IN
               | (continuous ? ASB_CONTINUOUS : p->status[STATUS_TYPE_ASB] & ASB_CONTINUOUS));
    if (p->micrCallback)
        p->micrCallback(p->transaction, (int16_t)p->status[STATUS_TYPE_ASB], SUCCESS, p->name);
    return SUCCESS;
}

static void free_images(struct printer *p, uint8_t flag, int32_t index, const char *id,
                        const char *tag)
{
    struct image **link = &p->images;
    while (*link)
    {
        struct image *img = *link;
        if (flag == CLEAR_ALL || (img->index == index && same(img->id, id) && same(img->tag, tag)))
        {
            *link = img->next;
            free(img->id);
            free(img->tag);
            free(img->data);
            free(img);
        }
        else
            link = &img->next;
    }
}

/* *********** Common *********** */

int32_t BiOpenMonPrinter(int32_t nType, const char *pName)
{
    struct printer *p;
    if (nType != TYPE_PRINTER)
        return ERR_TYPE;
    if (!pName || !*pName)
        return ERR_PARAM;
    for (p = printers; p; p = p->next)
        if (strcmp(p->name, pName) == 0)
            return ERR_ALREADY_OPEN;
    p = calloc(1, sizeof(*p));
    p->handle = nextHandle++;
    p->name = strdup(pName);
    p->status[STATUS_TYPE_ASB] = ASB_WAIT_DOCUMENT;
    p->next = printers;
    printers = p;
    return p->handle;
}

int32_t BiCloseMonPrinter(int32_t iHandle)
{
    struct printer **link = &printers;
    struct printer *p;
    while (*link && (*link)->handle != iHandle)
        link = &(*link)->next;
    if (!(p = *link))
        return ERR_HANDLE;
    *link = p->next;
    if (lockHolder == iHandle)
        lockHolder = 0;
    free_images(p, CLEAR_ALL, 0, NULL, NULL);
    free(p->card);
    free(p->stripe);
    free(p->setting);
    free(p->name);
    free(p);
    return SUCCESS;
}

int32_t BiResetPrinter(int32_t iHandle)
{
    struct printer *p = find(iHandle);
    if (!p)
        return ERR_HANDLE;
    set_status(p, STATUS_TYPE_ASB, ASB_WAIT_DOCUMENT);
    return SUCCESS;
}

int32_t BiGetStatus(int32_t iHandle, int32_t *asb)
{
    struct printer *p = find(iHandle);
    if (!p)
        return ERR_HANDLE;
    *asb = (int32_t)p->status[STATUS_TYPE_ASB];
    return SUCCESS;
}

int32_t BiSetStatusBackFunctionEx(int32_t iHandle, Callback callback)
{
    struct printer *p = find(iHandle);
    if (!p)
        return ERR_HANDLE;
    p->callback = callback;
    if (callback)
        callback((int32_t)p->status[STATUS_TYPE_ASB], p->name);
    return SUCCESS;
}

int32_t BiCancelStatusBack(int32_t iHandle)
{
    struct printer *p = find(iHandle);
    if (!p)
        return ERR_HANDLE;
    p->callback = NULL;
    p->multiCallback = NULL;
    return SUCCESS;
}

/* *********** BASE *********** */

int32_t BiSCNMICRFunction(int32_t iHandle, MF_Base *ptr, uint16_t wFunction)
{
    (void)wFunction;
    return run_document(iHandle, ptr, 0);
}

int32_t BiSCNMICRCancelFunction(int32_t iHandle, uint16_t wEjectType)
{
    struct printer *p = find(iHandle);
    if (!p)
        return ERR_HANDLE;
    if (!valid_eject(wEjectType))
        return ERR_PARAM;
    set_status(p, STATUS_TYPE_ASB, p->status[STATUS_TYPE_ASB] & ~ASB_CONTINUOUS);
    return SUCCESS;
}

int32_t BiSCNSelectScanFace(int32_t iHandle, uint8_t bFace)
{
    if (!find(iHandle))
        return ERR_HANDLE;
    return bFace <= 1 ? SUCCESS : ERR_PARAM; /* ScanSide */
}

int32_t BiESCNEnable(uint8_t bStoreType)
{
    return bStoreType <= 1 ? SUCCESS : ERR_PARAM; /* Storage */
}

int32_t BiSCNSetImageQuality(int32_t iHandle, uint8_t bColorDepth, int8_t bThreshold,
                             uint8_t bColor, uint8_t bExOption)
{
    struct printer *p = find(iHandle);
    if (!p)
        return ERR_HANDLE;
    p->colorDepth = bColorDepth;
    p->threshold = bThreshold;
    p->color = bColor;
    p->exOption = bExOption;
    return SUCCESS;
}

int32_t BiSCNSetImageFormat(int32_t iHandle, uint8_t bFormat)
{
    struct printer *p = find(iHandle);
    if (!p)
        return ERR_HANDLE;
    p->format = bFormat;
    return SUCCESS;
}

int32_t BiESCNSetAutoSize(int32_t iHandle, uint8_t bCapAutoSize)
{
    struct printer *p = find(iHandle);
    if (!p)
        return ERR_HANDLE;
    p->autoSize = bCapAutoSize;
    return SUCCESS;
}

/* The stand-in holds one capability for every ID: the name the printer was opened with. */
int32_t BiGetPrnCapability(int32_t iHandle, uint8_t prnID, uint8_t *pBuffSize, uint8_t *pBuff)
{
    struct printer *p = find(iHandle);
    size_t length;
    (void)prnID;
    if (!p)
        return ERR_HANDLE;
    if (!pBuffSize || (*pBuffSize && !pBuff))
        return ERR_PARAM;
    length = strlen(p->name);
    if (length > *pBuffSize)
        length = *pBuffSize;
    if (length)
        memcpy(pBuff, p->name, length);
    *pBuffSize = (uint8_t)length;
    return SUCCESS;
}

int32_t BiSCNGetImageQuality(int32_t iHandle, uint8_t *pColorDepth, int8_t *pThreshold,
                             uint8_t *pColor, uint8_t *pExOption)
{
    struct printer *p = find(iHandle);
    if (!p)
        return ERR_HANDLE;
    *pColorDepth = p->colorDepth;
    *pThreshold = p->threshold;
    *pColor = p->color;
    *pExOption = p->exOption;
    return SUCCESS;
}

int32_t BiSCNGetImageFormat(int32_t iHandle, uint8_t *pFormat)
{
    struct printer *p = find(iHandle);
    if (!p)
        return ERR_HANDLE;
    *pFormat = p->format;
    return SUCCESS;
}

int32_t BiESCNGetDocumentSize(int32_t iHandle, uint16_t *pDocumentWidth,
                              uint16_t *pDocumentHeight)
{
    struct printer *p = find(iHandle);
    if (!p)
        return ERR_HANDLE;
    *pDocumentWidth = p->width;
    *pDocumentHeight = p->height;
    return SUCCESS;
}

int32_t BiESCNSetDocumentSize(int32_t iHandle, uint16_t wDocumentWidth, uint16_t wDocumentHeight)
{
    struct printer *p = find(iHandle);
    if (!p)
        return ERR_HANDLE;
    p->width = wDocumentWidth;
    p->height = wDocumentHeight;
    return SUCCESS;
}

int32_t BiESCNGetAutoSize(int32_t iHandle, uint8_t *pCapAutoSize)
{
    struct printer *p = find(iHandle);
    if (!p)
        return ERR_HANDLE;
    *pCapAutoSize = p->autoSize;
    return SUCCESS;
}

int32_t BiESCNGetRotate(int32_t iHandle, uint8_t *pCapRotate)
{
    struct printer *p = find(iHandle);
    if (!p)
        return ERR_HANDLE;
    *pCapRotate = p->rotate;
    return SUCCESS;
}

int32_t BiESCNSetRotate(int32_t iHandle, uint8_t bCapRotate)
{
    struct printer *p = find(iHandle);
    if (!p)
        return ERR_HANDLE;
    if (bCapRotate > 2) /* Rotate */
        return ERR_PARAM;
    p->rotate = bCapRotate;
    return SUCCESS;
}

int32_t BiESCNDefineCropArea(int32_t iHandle, uint8_t bCropAreaID, uint16_t wStartX,
                             uint16_t wStartY, uint16_t wEndX, uint16_t wEndY)
{
    struct printer *p = find(iHandle);
    struct area *a;
    if (!p)
        return ERR_HANDLE;
    if (wEndX <= wStartX || wEndY <= wStartY)
        return ERR_PARAM;
    a = &p->areas[bCropAreaID];
    a->defined = 1;
    a->startX = wStartX;
    a->startY = wStartY;
    a->endX = wEndX;
    a->endY = wEndY;
    return SUCCESS;
}

/* Stores a blank (white) 8-bit image of the crop area's size. */
int32_t BiESCNStoreImage(int32_t iHandle, int32_t dwFileIndex, const char *pFileID,
                         const char *pImageTagData, uint8_t bCropAreaID)
{
    struct printer *p = find(iHandle);
    struct area *a;
    struct image *img;
    if (!p)
        return ERR_HANDLE;
    a = &p->areas[bCropAreaID];
    if (!a->defined)
        return ERR_NOT_FOUND;
    free_images(p, CLEAR_MATCHING, dwFileIndex, pFileID, pImageTagData);
    img = calloc(1, sizeof(*img));
    img->index = dwFileIndex;
    img->id = strdup(pFileID ? pFileID : "");
    img->tag = strdup(pImageTagData ? pImageTagData : "");
    img->size = (a->endX - a->startX) * (a->endY - a->startY);
    img->data = malloc((size_t)img->size);
    memset(img->data, 0xFF, (size_t)img->size);
    img->next = p->images;
    p->images = img;
    return SUCCESS;
}

int32_t BiESCNRetrieveImage(int32_t iHandle, int32_t dwFileIndex, const char *pFileID,
                            const char *pImageTagData, int32_t *pImageSize, uint8_t *pImageData)
{
    struct printer *p = find(iHandle);
    struct image *img;
    if (!p)
        return ERR_HANDLE;
    for (img = p->images; img; img = img->next)
    {
        if (img->index != dwFileIndex || !same(img->id, pFileID) || !same(img->tag, pImageTagData))
            continue;
        if (!pImageData || *pImageSize < img->size)
        {
            *pImageSize = img->size;
            return ERR_BUFFER_SHORT;
        }
        memcpy(pImageData, img->data, (size_t)img->size);
        *pImageSize = img->size;
        return SUCCESS;
    }
    return ERR_NOT_FOUND;
}

int32_t BiESCNClearImage(int32_t iHandle, uint8_t bFlag, int32_t dwFileIndex, const char *pFileID,
                         const char *pImageTagData)
{
    struct printer *p = find(iHandle);
    if (!p)
        return ERR_HANDLE;
    if (bFlag != CLEAR_ALL && bFlag != CLEAR_MATCHING)
        return ERR_PARAM;
    free_images(p, bFlag, dwFileIndex, pFileID, pImageTagData);
    return SUCCESS;
}

/* *********** MICR *********** */

int32_t BiSCNMICRFunctionContinuously(int32_t iHandle, MF_Base *lpvStruct, uint16_t wFunction)
{
    (void)wFunction;
    return run_document(iHandle, lpvStruct, 1);
}

int32_t BiSCNMICRFunctionPostPrint(int32_t iHandle, MF_Base *lpvStruct, uint16_t wFunction)
{
    (void)wFunction;
    return run_document(iHandle, lpvStruct, 0);
}

int32_t BiSCNMICRSetStatusBackFunction(int32_t iHandle, StatusCallback callback)
{
    struct printer *p = find(iHandle);
    if (!p)
        return ERR_HANDLE;
    p->micrCallback = callback;
    return SUCCESS;
}

int32_t BiSCNMICRCancelStatusBack(int32_t iHandle)
{
    return BiSCNMICRSetStatusBackFunction(iHandle, NULL);
}

int32_t BiGetMicrText(int32_t iHandle, int32_t dwTransactionNumber, void *ptMicr)
{
    struct printer *p = find(iHandle);
    if (!p)
        return ERR_HANDLE;
    return answer(ptMicr, produced(p, dwTransactionNumber) ? SUCCESS : ERR_NOT_FOUND);
}

int32_t BiGetScanImage(int32_t iHandle, int32_t dwTransactionNumber, void *ptScan)
{
    return BiGetMicrText(iHandle, dwTransactionNumber, ptScan);
}

int32_t BiGetTransactionNumber(int32_t iHandle, int32_t *lpdwTransactionNumber)
{
    struct printer *p = find(iHandle);
    if (!p)
        return ERR_HANDLE;
    *lpdwTransactionNumber = p->transaction;
    return SUCCESS;
}

int32_t BiSetTransactionNumber(int32_t iHandle, int32_t dwTransactionNumber)
{
    struct printer *p = find(iHandle);
    if (!p)
        return ERR_HANDLE;
    p->transaction = dwTransactionNumber;
    return SUCCESS;
}

int32_t BiGetPrintStation(int32_t iHandle, uint16_t *lpwStation)
{
    struct printer *p = find(iHandle);
    if (!p)
        return ERR_HANDLE;
    *lpwStation = p->station;
    return SUCCESS;
}

int32_t BiSetPrintStation(int32_t iHandle, uint16_t wStation)
{
    struct printer *p = find(iHandle);
    if (!p)
        return ERR_HANDLE;
    if (wStation != 0x04 && wStation != 0x08 && wStation != 0x10) /* PrintingStation */
        return ERR_PARAM;
    p->station = wStation;
    return SUCCESS;
}

int32_t BiGetPrintPosition(int32_t iHandle, uint16_t *lpwHorizontal, uint16_t *lpwVertical)
{
    struct printer *p = find(iHandle);
    if (!p)
        return ERR_HANDLE;
    *lpwHorizontal = p->horizontal;
    *lpwVertical = p->vertical;
    return SUCCESS;
}

int32_t BiSetPrintPosition(int32_t iHandle, uint16_t wHorizontal, uint16_t wVertical)
{
    struct printer *p = find(iHandle);
    if (!p)
        return ERR_HANDLE;
    p->horizontal = wHorizontal;
    p->vertical = wVertical;
    return SUCCESS;
}

int32_t BiUpdateEndorseText(int32_t iHandle, const int32_t *lpString, const int32_t *dwAttribute,
                            const int16_t *wFont, const int16_t *wFontSize)
{
    struct printer *p = find(iHandle);
    if (!p)
        return ERR_HANDLE;
    if (!lpString || !dwAttribute || !wFont || !wFontSize)
        return ERR_PARAM;
    memcpy(p->endorseString, lpString, sizeof(p->endorseString));
    memcpy(p->endorseAttribute, dwAttribute, sizeof(p->endorseAttribute));
    memcpy(p->endorseFont, wFont, sizeof(p->endorseFont));
    memcpy(p->endorseFontSize, wFontSize, sizeof(p->endorseFontSize));
    return SUCCESS;
}

int32_t BiBufferedPrint(int32_t iHandle, int32_t dwFunction)
{
    struct printer *p = find(iHandle);
    if (!p)
        return ERR_HANDLE;
    if (dwFunction == 1) /* PrintBuffer.MF_PRT_BUFFERING */
        p->buffering = 1;
    else if ((dwFunction == 2 || dwFunction == 3) && p->buffering) /* MF_PRT_EXEC, MF_PRT_CLEAR */
        p->buffering = 0;
    else
        return ERR_PARAM;
    return SUCCESS;
}

int32_t BiSetBehaviorToScnResult(int32_t iHandle, uint8_t bEject, uint8_t bStamp,
                                 uint8_t bNextCheck)
{
    (void)bEject;
    (void)bStamp;
    (void)bNextCheck;
    return find(iHandle) ? SUCCESS : ERR_HANDLE;
}

/* The stand-in's device echoes each command back. */
int32_t BiDeviceIO(int32_t iHandle, int32_t writeLen, const uint8_t *writeCmd, int32_t *readLen,
                   uint8_t *readBuff, int32_t timeout, int32_t nullTerminate, uint8_t option)
{
    int32_t needed = writeLen + (nullTerminate ? 1 : 0);
    (void)timeout;
    (void)option;
    if (!find(iHandle))
        return ERR_HANDLE;
    if (writeLen < 0 || (writeLen && !writeCmd) || !readLen)
        return ERR_PARAM;
    if (!readBuff || *readLen < needed)
    {
        *readLen = needed;
        return ERR_BUFFER_SHORT;
    }
    if (writeLen)
        memcpy(readBuff, writeCmd, (size_t)writeLen);
    if (nullTerminate)
        readBuff[writeLen] = 0;
    *readLen = writeLen;
    return SUCCESS;
}

int32_t BiGetOcrABText(int32_t iHandle, uint32_t dwTransactionNumber, uint8_t bImageSource,
                       const char *szFileName, void *ptOcrAB)
{
    struct printer *p = find(iHandle);
    if (!p)
        return ERR_HANDLE;
    if (bImageSource > 1) /* OcrImageSource */
        return answer(ptOcrAB, ERR_PARAM);
    if (bImageSource == 0 ? produced(p, (int32_t)dwTransactionNumber) : file_exists(szFileName))
        return answer(ptOcrAB, SUCCESS);
    return answer(ptOcrAB, ERR_NOT_FOUND);
}

int32_t BiGetVersion(int32_t iDriverType, int32_t iType, void *ptVersion)
{
    (void)iDriverType;
    switch (iType) /* VersionType */
    {
    case 0x01: case 0x04: case 0x05: case 0x07: case 0x08: case 0x09: case 0x10: case 0x11:
        return answer(ptVersion, SUCCESS);
    }
    return answer(ptVersion, ERR_PARAM);
}

/* *********** SCAN *********** */

int32_t BiESCNGetDeSkew(int32_t iHandle, uint16_t *lpwAngle)
{
    struct printer *p = find(iHandle);
    if (!p)
        return ERR_HANDLE;
    *lpwAngle = p->angle;
    return SUCCESS;
}

int32_t BiESCNSetDeSkew(int32_t iHandle, uint16_t wAngle)
{
    struct printer *p = find(iHandle);
    if (!p)
        return ERR_HANDLE;
    p->angle = wAngle;
    return SUCCESS;
}

int32_t BiSetNumberOfDocuments(int32_t iHandle, uint8_t bNumber)
{
    (void)bNumber;
    return find(iHandle) ? SUCCESS : ERR_HANDLE;
}

int32_t BiMICRClearSpaces(int32_t iHandle, uint8_t bRemoveSpace)
{
    if (!find(iHandle))
        return ERR_HANDLE;
    return bRemoveSpace <= 1 ? SUCCESS : ERR_PARAM; /* RemoveSpace */
}

int32_t BiSetOcrABAreaOrigin(int32_t iHandle, uint8_t bOrigin)
{
    if (!find(iHandle))
        return ERR_HANDLE;
    return bOrigin <= 3 ? SUCCESS : ERR_PARAM; /* OcrOrigin */
}

int32_t BiSetEndorseDirection(int32_t iHandle, uint8_t bDirection)
{
    (void)bDirection;
    return find(iHandle) ? SUCCESS : ERR_HANDLE;
}

int32_t BiGetBarcodeData(int32_t iHandle, uint32_t dwTransactionNumber, void *ptBarcode)
{
    return BiGetMicrText(iHandle, (int32_t)dwTransactionNumber, ptBarcode);
}

int32_t BiDecodeBarcode(int32_t iHandle, const char *szFileName, void *ptBarcode)
{
    if (!find(iHandle))
        return ERR_HANDLE;
    return answer(ptBarcode, file_exists(szFileName) ? SUCCESS : ERR_NOT_FOUND);
}

int32_t BiDecodeBarcodeMemory(int32_t iHandle, const uint8_t *pbImageBuffer, uint32_t uiBufferSize,
                              void *ptBarcode)
{
    if (!find(iHandle))
        return ERR_HANDLE;
    return answer(ptBarcode, pbImageBuffer && uiBufferSize ? SUCCESS : ERR_PARAM);
}

/* *********** STATUS *********** */

int32_t BiGetMultiStatus(int32_t iHandle, uint32_t dwStatusLength, uint32_t *lpdwStatuses)
{
    struct printer *p = find(iHandle);
    uint32_t i;
    if (!p)
        return ERR_HANDLE;
    if (!dwStatusLength || !lpdwStatuses)
        return ERR_PARAM;
    for (i = 0; i < dwStatusLength && i < STATUS_TYPES; i++)
        lpdwStatuses[i] = p->status[i];
    return SUCCESS;
}

int32_t BiSetMultiStatusBackFunction(int32_t iHandle, MultiCallback pMultiStatusCB)
{
    struct printer *p = find(iHandle);
    uint32_t type;
    if (!p)
        return ERR_HANDLE;
    p->multiCallback = pMultiStatusCB;
    for (type = 0; pMultiStatusCB && type < STATUS_TYPES; type++)
        pMultiStatusCB(type, p->status[type], p->name);
    return SUCCESS;
}

/* *********** MSR *********** */

/* The setting block starts with the header that MF_Base has; iSize says how much to keep. */
int32_t BiMSRWSetting(int32_t iHandle, void *pSetting)
{
    struct printer *p = find(iHandle);
    MF_Header *header = pSetting;
    if (!p)
        return ERR_HANDLE;
    if (!header || header->iSize < (int32_t)sizeof(MF_Header))
        return ERR_PARAM;
    keep(&p->setting, &p->settingLength, pSetting, (uint32_t)header->iSize);
    return SUCCESS;
}

/* Reads the card's stripe, which holds what BiMSRWWriteStripeData wrote last. */
int32_t BiMSRWReadStripeData(int32_t iHandle, uint32_t dwTimeout)
{
    struct printer *p = find(iHandle);
    (void)dwTimeout;
    if (!p)
        return ERR_HANDLE;
    keep(&p->stripe, &p->stripeLength, p->card, p->cardLength);
    return SUCCESS;
}

/* What was read comes back as block 0, the only one the stand-in holds. */
int32_t BiMSRWGetStripeData(int32_t iHandle, uint32_t dwBlockNumber, uint8_t *pbRead,
                            uint32_t dwReadLength, uint32_t *pdwReturnLength, uint32_t *pdwDetail)
{
    struct printer *p = find(iHandle);
    if (!p)
        return ERR_HANDLE;
    if (dwBlockNumber != 0)
        return ERR_PARAM;
    *pdwReturnLength = p->stripeLength;
    *pdwDetail = 0;
    if (!pbRead || dwReadLength < p->stripeLength)
        return ERR_BUFFER_SHORT;
    if (p->stripeLength)
        memcpy(pbRead, p->stripe, p->stripeLength);
    return SUCCESS;
}

int32_t BiMSRWWriteStripeData(int32_t iHandle, uint32_t dwTimeout, const uint8_t *lpWrite,
                              uint32_t dwLength)
{
    struct printer *p = find(iHandle);
    (void)dwTimeout;
    if (!p)
        return ERR_HANDLE;
    if (dwLength && !lpWrite)
        return ERR_PARAM;
    keep(&p->card, &p->cardLength, lpWrite, dwLength);
    return SUCCESS;
}

int32_t BiMSRWClearStripeData(int32_t iHandle, uint32_t dwTimeout)
{
    struct printer *p = find(iHandle);
    (void)dwTimeout;
    if (!p)
        return ERR_HANDLE;
    keep(&p->card, &p->cardLength, NULL, 0);
    return SUCCESS;
}

/* *********** MF *********** */

int32_t BiEjectPaper(int32_t iHandle, uint16_t wEjectType, uint32_t dwTimeout)
{
    struct printer *p = find(iHandle);
    (void)dwTimeout;
    if (!p)
        return ERR_HANDLE;
    if (!valid_eject(wEjectType))
        return ERR_PARAM;
    if (!(p->status[STATUS_TYPE_ASB] & ASB_DOCUMENT_IN))
        return ERR_NO_PAPER;
    set_status(p, STATUS_TYPE_ASB, ASB_WAIT_DOCUMENT
               | (p->status[STATUS_TYPE_ASB] & ASB_CONTINUOUS));
    return SUCCESS;
}

/* One lock for the library: while a handle holds it, another handle's BiLockPort is refused. */
int32_t BiLockPort(int32_t iHandle, uint32_t dwTimeout)
{
    struct printer *p = find(iHandle);
    (void)dwTimeout;
    if (!p)
        return ERR_HANDLE;
    if (lockHolder && lockHolder != iHandle)
        return ERR_LOCKED;
    lockHolder = iHandle;
    set_status(p, STATUS_TYPE_LOCK, 1);
    return SUCCESS;
}

int32_t BiUnlockPort(int32_t iHandle)
{
    struct printer *p = find(iHandle);
    if (!p)
        return ERR_HANDLE;
    if (lockHolder == iHandle)
    {
        lockHolder = 0;
        set_status(p, STATUS_TYPE_LOCK, 0);
    }
    return SUCCESS;
}
