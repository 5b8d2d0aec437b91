/*
 * Stand-in for the line-scan camera and its native library Xfer.dll. It is not the maker's
 * library: it simulates two cameras on this machine so that grabTest's own code can run.
 * Built with gcc as libXfer.so, which Mono loads for DllImport("Xfer.dll"). It exports the 13
 * functions that src/XferCSharpTest/XferHelper.cs declares, with the struct layouts that the C#
 * side marshals (64-bit pointers).
 */
#include <pthread.h>
#include <stdint.h>
#include <stdlib.h>
#include <string.h>
#include <time.h>

#define ERR_OBJECT -1
#define ERR_NOT_CONNECTED -2
#define ERR_ADDRESS -3
#define ERR_PARAM -4
#define ERR_BUFFER -5

#define CAM_NUM 2
#define REG_SIZE 256
#define FRAME_WIDTH 512
#define FRAME_PERIOD_NS 40000000L
#define MAX_OBJECTS 64
#define MAX_FB 16

typedef struct {
    void *bf;
    uint32_t framecounter, lostcounter;
    uint16_t frameID, lostpkt, width, height;
    uint32_t param1, direction;
    uint8_t job, result;
    uint32_t len, addr;
    uint16_t maxv, minv;
    float var, stdvar, average, fps;
} embed_T;

typedef void (*stage_fn)(void *user, embed_T *emb);
typedef void (*jobfinish_fn)(void *user, int jr);

typedef struct {
    uint8_t xLogFile[64];
    int32_t rdreg_timeout_ms, erase_flash_timeout_ms, regop_group_nr, logdivbyte;
    char hip[32], dip[32];
    uint16_t streamport, controlport;
    int32_t core, nrfb, maxline, pktsize;
    jobfinish_fn jobfinish;
    stage_fn stage;
    void *user;
    int32_t variable[8];
    uint8_t downloadroot[256];
} XferInitParam_T;

typedef struct {
    char ip[32], mask[32], model[48], umodel[48];
    uint16_t serial, userial;
} camparam_T;

enum { REG_EXPO = 0x04, REG_FREQ = 0x08, REG_TRIGGER = 0x1C, REG_DEPTH = 0x24, REG_LINES = 0x5C };

typedef struct {
    uint8_t regs[2][REG_SIZE];
    char dip[32];
    void *user;
    stage_fn stage;
    jobfinish_fn jobfinish;
    int nrfb, maxline;
    int connected, destroyed, running, continuous, pending;
    uint16_t *fb[MAX_FB];
    size_t fb_size[MAX_FB];
    int fb_busy[MAX_FB];
    uint32_t framecounter, lostcounter;
    struct timespec last;
} xfer_T;

static const char *cam_ips[CAM_NUM] = { "127.0.0.1", "127.0.0.2" };
static pthread_mutex_t lock = PTHREAD_MUTEX_INITIALIZER;
static xfer_T *objects[MAX_OBJECTS];

/* Returns the object with the lock held, or NULL (lock released) when xfer is not a live object. */
static xfer_T *acquire(void *xfer)
{
    pthread_mutex_lock(&lock);
    for (int i = 0; xfer && i < MAX_OBJECTS; i++)
        if (objects[i] == xfer)
            return xfer;
    pthread_mutex_unlock(&lock);
    return NULL;
}

static void set_reg(xfer_T *x, int addr, int32_t value)
{
    memcpy(&x->regs[1][addr], &value, 4);
}

static int32_t get_reg(xfer_T *x, int addr)
{
    int32_t value;
    memcpy(&value, &x->regs[1][addr], 4);
    return value;
}

static void free_object(xfer_T *x)
{
    for (int i = 0; i < MAX_FB; i++)
        free(x->fb[i]);
    free(x);
}

const char *dllversion(void)
{
    return "Xfer stand-in 1.0";
}

int newXferObject(void **xfer)
{
    xfer_T *x = calloc(1, sizeof(xfer_T));
    *xfer = NULL;
    if (!x)
        return ERR_OBJECT;
    set_reg(x, REG_EXPO, 100);
    set_reg(x, REG_FREQ, 1000);
    set_reg(x, REG_TRIGGER, 0);
    set_reg(x, REG_DEPTH, 12);
    set_reg(x, REG_LINES, 512);
    pthread_mutex_lock(&lock);
    for (int i = 0; i < MAX_OBJECTS; i++)
        if (!objects[i]) {
            objects[i] = x;
            *xfer = x;
            break;
        }
    pthread_mutex_unlock(&lock);
    if (!*xfer) {
        free(x);
        return ERR_OBJECT;
    }
    return 0;
}

int xferDestroy(void *xfer)
{
    xfer_T *x = acquire(xfer);
    if (!x)
        return ERR_OBJECT;
    for (int i = 0; i < MAX_OBJECTS; i++)
        if (objects[i] == x)
            objects[i] = NULL;
    x->destroyed = 1;
    x->continuous = 0;
    x->pending = 0;
    int running = x->running;
    pthread_mutex_unlock(&lock);
    if (!running)
        free_object(x);
    return 0;
}

int xferEnumberate(void *xfer, void *ipList, int32_t *camNum)
{
    xfer_T *x = acquire(xfer);
    if (!x)
        return ERR_OBJECT;
    pthread_mutex_unlock(&lock);
    camparam_T *list = ipList;
    memset(list, 0, sizeof(camparam_T) * CAM_NUM);
    for (int i = 0; i < CAM_NUM; i++) {
        strcpy(list[i].ip, cam_ips[i]);
        strcpy(list[i].mask, "255.0.0.0");
        strcpy(list[i].model, "line-scan camera stand-in");
        list[i].serial = list[i].userial = (uint16_t)(i + 1);
    }
    *camNum = CAM_NUM;
    return 0;
}

int initXferObject(void *xfer, void *initParam)
{
    XferInitParam_T *p = initParam;
    xfer_T *x = acquire(xfer);
    if (!x)
        return ERR_OBJECT;
    int ret = ERR_PARAM;
    if (p) {
        memcpy(x->dip, p->dip, sizeof(x->dip));
        x->dip[sizeof(x->dip) - 1] = 0;
        x->user = p->user;
        x->stage = p->stage;
        x->jobfinish = p->jobfinish;
        x->nrfb = p->nrfb < 1 ? 1 : p->nrfb > MAX_FB ? MAX_FB : p->nrfb;
        x->maxline = p->maxline;
        ret = 0;
    }
    pthread_mutex_unlock(&lock);
    return ret;
}

int connectXfer(void *xfer)
{
    xfer_T *x = acquire(xfer);
    if (!x)
        return ERR_OBJECT;
    int ret = ERR_NOT_CONNECTED;
    for (int i = 0; i < CAM_NUM; i++)
        if (strcmp(x->dip, cam_ips[i]) == 0) {
            x->connected = 1;
            ret = 0;
        }
    pthread_mutex_unlock(&lock);
    return ret;
}

int disconnectXfer(void *xfer)
{
    xfer_T *x = acquire(xfer);
    if (!x)
        return ERR_OBJECT;
    x->connected = 0;
    x->continuous = 0;
    pthread_mutex_unlock(&lock);
    return 0;
}

static int register_access(void *xfer, int32_t addr, int32_t len, uint8_t spaceType, void *buf, int write)
{
    xfer_T *x = acquire(xfer);
    if (!x)
        return ERR_OBJECT;
    int ret = 0;
    if (!x->connected)
        ret = ERR_NOT_CONNECTED;
    else if (spaceType > 1 || addr < 0 || len < 0 || addr + len > REG_SIZE)
        ret = ERR_ADDRESS;
    else if (write)
        memcpy(&x->regs[spaceType][addr], buf, len);
    else
        memcpy(buf, &x->regs[spaceType][addr], len);
    pthread_mutex_unlock(&lock);
    return ret;
}

int xferReadMemory(void *xfer, int32_t addr, int32_t len, uint8_t spaceType, int32_t *buf)
{
    return register_access(xfer, addr, len, spaceType, buf, 0);
}

int xferWriteMemory(void *xfer, int32_t addr, int32_t len, uint8_t spaceType, int32_t *buf)
{
    return register_access(xfer, addr, len, spaceType, buf, 1);
}

/* Fills a free frame buffer with a pattern that moves with the frame number. Called with the
 * lock held; returns 0 and leaves emb->bf NULL when every buffer is still out with the host. */
static int make_frame(xfer_T *x, embed_T *emb)
{
    int fb = -1;
    for (int i = 0; i < x->nrfb && fb < 0; i++)
        if (!x->fb_busy[i])
            fb = i;
    x->framecounter++;
    if (fb < 0) {
        x->lostcounter++;
        return 0;
    }
    int depth = get_reg(x, REG_DEPTH);
    int height = get_reg(x, REG_LINES);
    depth = depth < 1 ? 1 : depth > 16 ? 16 : depth;
    height = height < 1 ? 1 : height > x->maxline ? x->maxline : height;
    height = height > 0xFFFF ? 0xFFFF : height;
    size_t size = (size_t)FRAME_WIDTH * height * sizeof(uint16_t);
    if (x->fb_size[fb] < size) {
        uint16_t *buf = realloc(x->fb[fb], size);
        if (!buf)
            return ERR_BUFFER;
        x->fb[fb] = buf;
        x->fb_size[fb] = size;
    }
    uint32_t mask = (1u << depth) - 1, n = x->framecounter;
    for (int y = 0; y < height; y++)
        for (int col = 0; col < FRAME_WIDTH; col++)
            x->fb[fb][y * FRAME_WIDTH + col] = (uint16_t)((col * 8 + y * 2 + n * 32) & mask);
    x->fb_busy[fb] = 1;

    struct timespec now;
    clock_gettime(CLOCK_MONOTONIC, &now);
    double dt = (now.tv_sec - x->last.tv_sec) + (now.tv_nsec - x->last.tv_nsec) / 1e9;
    memset(emb, 0, sizeof(*emb));
    emb->bf = x->fb[fb];
    emb->framecounter = n;
    emb->frameID = (uint16_t)n;
    emb->lostcounter = x->lostcounter;
    emb->width = FRAME_WIDTH;
    emb->height = (uint16_t)height;
    emb->direction = 1;
    emb->fps = x->last.tv_sec && dt > 0 ? (float)(1.0 / dt) : 0;
    x->last = now;
    return 0;
}

/* Delivers frames while a continuous capture runs or requested frames are left. */
static void *capture_worker(void *arg)
{
    xfer_T *x = arg;
    struct timespec period = { 0, FRAME_PERIOD_NS };
    pthread_mutex_lock(&lock);
    while (!x->destroyed && (x->continuous || x->pending > 0)) {
        pthread_mutex_unlock(&lock);
        nanosleep(&period, NULL);
        pthread_mutex_lock(&lock);
        if (x->destroyed || !(x->continuous || x->pending > 0))
            break;
        embed_T emb;
        emb.bf = NULL;
        int ret = make_frame(x, &emb);
        int finished = 0;
        if (!x->continuous && x->pending > 0)
            finished = --x->pending == 0;
        stage_fn stage = x->stage;
        jobfinish_fn jobfinish = x->jobfinish;
        void *user = x->user;
        pthread_mutex_unlock(&lock);
        if (emb.bf && stage)
            stage(user, &emb);
        if ((finished || ret) && jobfinish)
            jobfinish(user, ret);
        pthread_mutex_lock(&lock);
    }
    x->running = 0;
    int destroyed = x->destroyed;
    pthread_mutex_unlock(&lock);
    if (destroyed)
        free_object(x);
    return NULL;
}

int xferStartCapture(void *xfer, int32_t frameCount)
{
    xfer_T *x = acquire(xfer);
    if (!x)
        return ERR_OBJECT;
    int ret = 0;
    if (!x->connected)
        ret = ERR_NOT_CONNECTED;
    else if (frameCount == 0 || frameCount < -1)
        ret = ERR_PARAM;
    else {
        if (frameCount < 0)
            x->continuous = 1;
        else
            x->pending += frameCount;
        if (!x->running) {
            pthread_t th;
            if (pthread_create(&th, NULL, capture_worker, x) == 0) {
                pthread_detach(th);
                x->running = 1;
            } else {
                x->continuous = 0;
                x->pending = 0;
                ret = ERR_PARAM;
            }
        }
    }
    pthread_mutex_unlock(&lock);
    return ret;
}

/* Ends a continuous capture without waiting for the worker: the frame callback may be waiting
 * on the thread that calls this. Frames asked for by count are still delivered. */
int xferStopCapture(void *xfer)
{
    xfer_T *x = acquire(xfer);
    if (!x)
        return ERR_OBJECT;
    int ret = x->connected ? 0 : ERR_NOT_CONNECTED;
    x->continuous = 0;
    pthread_mutex_unlock(&lock);
    return ret;
}

int xferPutBuff(void *xfer, embed_T *buff)
{
    xfer_T *x = acquire(xfer);
    if (!x)
        return ERR_OBJECT;
    int ret = ERR_BUFFER;
    for (int i = 0; i < MAX_FB; i++)
        if (x->fb[i] && x->fb[i] == buff->bf && x->fb_busy[i]) {
            x->fb_busy[i] = 0;
            ret = 0;
        }
    pthread_mutex_unlock(&lock);
    return ret;
}
