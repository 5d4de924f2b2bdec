/* Plain stand-in for the native libraries TorbenixRenderer (Android) and __Internal (iOS): the functions their [DllImport]s name; calls are printed. */
#include <stdio.h>

void SetScreenParams(int width, int height)
{
    printf("[native] SetScreenParams(%d, %d)\n", width, height);
    fflush(stdout);
}

void InitRender(int isAberration, int isReverse, int isVignette, int glVersion)
{
    printf("[native] InitRender(%d, %d, %d, %d)\n", isAberration, isReverse, isVignette, glVersion);
    fflush(stdout);
}

void SetRenderData(float *array, int len)
{
    printf("[native] SetRenderData(%d values)\n", len);
    fflush(stdout);
}

void SetTextureId(int leftTextureId, int rightTextureId)
{
    printf("[native] SetTextureId(%d, %d)\n", leftTextureId, rightTextureId);
    fflush(stdout);
}

/* A phone lying still: the identity, in x, y, z, w order. */
void GetIOSOrientation(float *datas)
{
    datas[0] = 0;
    datas[1] = 0;
    datas[2] = 0;
    datas[3] = 1;
}

/* No stored headset profile: the caller builds its fallback values. */
int GetIOSInfoData(float *datas)
{
    return 0;
}
