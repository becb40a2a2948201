/* Stand-in for the native map render plug-in (libUnityMapRender): its render-event callback prints each event and counts them. */
#include <stdio.h>

static int gEvents;

static void OnRenderEvent(int eventId)
{
	gEvents++;
	printf("maprender: event %d\n", eventId);
	fflush(stdout);
}

typedef void (*RenderEventFunc)(int eventId);

RenderEventFunc GetRenderMapEventFunction(void) { return OnRenderEvent; }

int GetRenderMapEventCount(void) { return gEvents; }
