/* Stand-in for the iOS app's "__Internal" functions (the phone app side of the project's iOS bridges): each prints its call. */
#include <stdio.h>

#define S(x) ((x) ? (x) : "")
#define SAY(...) do { printf(__VA_ARGS__); putchar('\n'); fflush(stdout); } while (0)

void IOS_SetUnityReceiver(const char *objName) { SAY("ios: IOS_SetUnityReceiver(%s)", S(objName)); }
void IOS_QuitPlug(void) { SAY("ios: IOS_QuitPlug()"); }
void IOS_CallH5(const char *url) { SAY("ios: IOS_CallH5(%s)", S(url)); }
void IOS_Share(const char *title, const char *info, const char *url, int type) { SAY("ios: IOS_Share(%s, %s, %s, %d)", S(title), S(info), S(url), type); }
void IOS_CallARData(const char *jsondata) { SAY("ios: IOS_CallARData(%s)", S(jsondata)); }

void IOS_Compass_OnInit(const char *receiver) { SAY("ios: IOS_Compass_OnInit(%s)", S(receiver)); }
void IOS_Compass_OnDestroy(void) { SAY("ios: IOS_Compass_OnDestroy()"); }
void IOS_Compass_OnStart(void) { SAY("ios: IOS_Compass_OnStart()"); }
void IOS_Compass_OnStop(void) { SAY("ios: IOS_Compass_OnStop()"); }

void IOS_Bluetooth_OnInit(const char *receiver) { SAY("ios: IOS_Bluetooth_OnInit(%s)", S(receiver)); }
void IOS_Bluetooth_OnDestroy(void) { SAY("ios: IOS_Bluetooth_OnDestroy()"); }
void IOS_Bluetooth_OnScanStart(const char *flag) { SAY("ios: IOS_Bluetooth_OnScanStart(%s)", S(flag)); }
void IOS_Bluetooth_OnScanStop(void) { SAY("ios: IOS_Bluetooth_OnScanStop()"); }
void IOS_Bluetooth_RequestBluetoothIsEnable(void) { SAY("ios: IOS_Bluetooth_RequestBluetoothIsEnable()"); }
void IOS_Bluetooth_OpenBlueTooch(void) { SAY("ios: IOS_Bluetooth_OpenBlueTooch()"); }

void IOS_Location_OnInit(const char *receiver) { SAY("ios: IOS_Location_OnInit(%s)", S(receiver)); }
void IOS_Location_OnDestroy(void) { SAY("ios: IOS_Location_OnDestroy()"); }
int IOS_Location_OpenGPS(void) { SAY("ios: IOS_Location_OpenGPS()"); return 0; }
int IOS_Location_CloseGPS(void) { SAY("ios: IOS_Location_CloseGPS()"); return 0; }

void IOS_Map_OnInit(const char *receiver, int cameraDegree, int mapRotationDegree, int zoom) { SAY("ios: IOS_Map_OnInit(%s, %d, %d, %d)", S(receiver), cameraDegree, mapRotationDegree, zoom); }
void IOS_Map_OnDestroy(void) { SAY("ios: IOS_Map_OnDestroy()"); }
void IOS_Map_SetMapSize(int width, int height) { SAY("ios: IOS_Map_SetMapSize(%d, %d)", width, height); }
float IOS_Map_GetRotationMap(void) { SAY("ios: IOS_Map_GetRotationMap()"); return 0; }
void IOS_Map_RotationMap(float degree) { SAY("ios: IOS_Map_RotationMap(%g)", degree); }
void IOS_Map_MoveToLatLng(double latitude, double longitude) { SAY("ios: IOS_Map_MoveToLatLng(%.7f, %.7f)", latitude, longitude); }
void IOS_Map_SetPointToMapCenter(int px, int py) { SAY("ios: IOS_Map_SetPointToMapCenter(%d, %d)", px, py); }
void IOS_Map_MoveMap(float xPixel, float yPixel) { SAY("ios: IOS_Map_MoveMap(%g, %g)", xPixel, yPixel); }
void IOS_Map_ZoomMap(float amount) { SAY("ios: IOS_Map_ZoomMap(%g)", amount); }
void IOS_Map_FromLocationToScreen(double latitude, double longitude, float *x, float *y)
{
	SAY("ios: IOS_Map_FromLocationToScreen(%.7f, %.7f)", latitude, longitude);
	*x = 0;
	*y = 0;
}
