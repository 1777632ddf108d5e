/* Stand-in for the headset's native library nortavioPlugin (libnortavioPlugin.so on the device),
 * which the headset SDK (src/IVR: IVRCameraConfig, IVRStruct, UnityPluginSender) calls through
 * DllImport. It answers as a headset at rest that is started and connected: the identity pose, an
 * ordinary eye profile (IPD 0.064 m), successful results; it has no sensor, surface or tracer.
 * Only the functions the code imports are here, with the signatures its DllImport lines give:
 * a C# bool is marshalled as a 4-byte int, ref float/int as a pointer, string as UTF-8 char*.
 * Stubs.csproj builds it with the machine's C compiler (cc -shared -fPIC). */
#include <stdint.h>
#include <stddef.h>

/* The only hmdType_t there is: HMD_SAMSUNG_7420_P3. */
#define HMD_SAMSUNG_7420_P3 0

/* Eye profile, in metres, and the field of view, in degrees. */
#define IPD 0.064f
#define EYE_HEIGHT 1.675f
#define HEAD_MODEL_DEPTH 0.0805f
#define HEAD_MODEL_HEIGHT 0.075f
#define FOV 90.0f

int IVR_GetHMDPose(int monoscopic, float *w, float *x, float *y, float *z, float *fov, int *viewNumber)
{
    *w = 1.0f;
    *x = 0.0f;
    *y = 0.0f;
    *z = 0.0f;
    *fov = FOV;
    /* The view number is left as the caller has it. */
    (void)monoscopic;
    (void)viewNumber;
    return 1;
}

int IVR_EyeProfile(float *interpupillaryDistance, float *eyeHeight, float *headModelDepth, float *headModelHeight)
{
    *interpupillaryDistance = IPD;
    *eyeHeight = EYE_HEIGHT;
    *headModelDepth = HEAD_MODEL_DEPTH;
    *headModelHeight = HEAD_MODEL_HEIGHT;
    return 1;
}

int IVR_GetEyeHeight(float *eyeHeight)
{
    *eyeHeight = EYE_HEIGHT;
    return 1;
}

int IVR_ResetPose(void) { return 1; }
int IVR_SetPose(float newYaw) { (void)newYaw; return 1; }
int IVR_IsHMDStart(void) { return 1; }
int IVR_GetPlatform(void) { return HMD_SAMSUNG_7420_P3; }

void IVR_SensorPuse(void) {}
void IVR_SensorResume(void) {}

/* No calibration runs: its state stays 0. */
void IVR_StartAccelMountedCalication(void) {}
int IVR_GetAccelMountedCalicationState(void) { return 0; }

/* At rest: no acceleration. */
void IVR_GetAcceleration(float *x, float *y, float *z)
{
    *x = 0.0f;
    *y = 0.0f;
    *z = 0.0f;
}

/* No video surface is made: the native surface is null. */
void *IVR_SetMediaSurface(int32_t surfaceTexId) { (void)surfaceTexId; return NULL; }
void IVR_SetMovieWH(int32_t w, int32_t h) { (void)w; (void)h; }

void IVR_Trace_Begin(const char *tag) { (void)tag; }
void IVR_Trace_End(void) {}
