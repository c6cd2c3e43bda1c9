/* Stand-in for the iOS native ad SDK that IOSAdControl2Client imports from "__Internal".
 * No ads are fetched or shown: the ad params come from the text file <paramsName>.txt, and
 * "showing" an ad calls the callbacks a real ad would. It behaves as the Android stand-in
 * (stubs/UnityEngine/com/pridedex/advertising/UnityAdControl.cs) does.
 * Built by the .NET build into lib__Internal.so, where .NET looks for "__Internal".
 * Each bool is a C int; each returned string is malloc'ed, and the runtime frees it. */
#include <limits.h>
#include <pthread.h>
#include <stdarg.h>
#include <stdio.h>
#include <stdlib.h>
#include <string.h>
#include <unistd.h>

#define VERSION "AdControl stand-in 1.0"

typedef void (*callback)(void);
static callback adDismissed, adRewarded, adParamsReady, adDisplayTimeout, requestError, requestSuccess;
static void (*adCrashData)(const char *value, const char *key);
static void (*adLogData)(const char *json);

/* The params as "key=value" lines; ready is 0 when the params file was not there. */
static char **lines;
static int count, ready, test, logging, bannerShown, demographics;
static char lastAdNets[256];
/* Bumped at each start, so a start's late adParamsReady never reaches a later start. */
static volatile int generation;

static void logCall(const char *format, ...)
{
	va_list args;
	if (!logging)
		return;
	va_start(args, format);
	printf("AdControl: ");
	vprintf(format, args);
	printf("\n");
	fflush(stdout);
	va_end(args);
}

static const char *boolText(int b)
{
	return b ? "true" : "false";
}

static char *copy(const char *s)
{
	return s ? strdup(s) : NULL;
}

static const char *param(const char *key)
{
	size_t n = strlen(key);
	for (int i = 0; i < count; i++)
		if (strncmp(lines[i], key, n) == 0 && lines[i][n] == '=')
			return lines[i] + n + 1;
	return NULL;
}

static const char *textParam(const char *key)
{
	const char *value = param(key);
	return value ? value : "";
}

/* Whether source is one of the comma-separated "sources". */
static int listed(const char *source)
{
	const char *s = textParam("sources");
	size_t n = strlen(source);
	while (*s) {
		size_t len = strcspn(s, ",");
		if (len == n && strncmp(s, source, n) == 0)
			return 1;
		s += len + (s[len] == ',');
	}
	return 0;
}

static void fire(callback c)
{
	if (c)
		c();
}

static void *paramsReadyLater(void *arg)
{
	usleep(100000);
	if (ready && generation == (int)(long)arg)
		fire(adParamsReady);
	return NULL;
}

void AdControlSetCallbacks(callback dismissed, callback rewarded, callback paramsReady, callback displayTimeout,
	void (*crashData)(const char *, const char *), void (*logData)(const char *), callback error, callback success)
{
	adDismissed = dismissed;
	adRewarded = rewarded;
	adParamsReady = paramsReady;
	adDisplayTimeout = displayTimeout;
	adCrashData = crashData;
	adLogData = logData;
	requestError = error;
	requestSuccess = success;
}

void StartAdControl(const char *appName, int isTest)
{
	char path[4096], line[4096];
	FILE *file;
	pthread_t thread;

	for (int i = 0; i < count; i++)
		free(lines[i]);
	free(lines);
	lines = NULL;
	count = ready = logging = bannerShown = demographics = 0;
	lastAdNets[0] = '\0';
	test = isTest;
	snprintf(path, sizeof path, "%s.txt", appName);
	if ((file = fopen(path, "r")) != NULL) {
		while (fgets(line, sizeof line, file)) {
			line[strcspn(line, "\r\n")] = '\0';
			if (!strchr(line, '='))
				continue;
			lines = realloc(lines, (count + 1) * sizeof *lines);
			lines[count++] = strdup(line);
		}
		fclose(file);
		ready = 1;
	}
	/* A real SDK fetches the params over the network; here they are ready a little later, on a
	 * thread of their own, once the callbacks are registered. */
	pthread_create(&thread, NULL, paramsReadyLater, (void *)(long)++generation);
	pthread_detach(thread);
}

void SetACLogging(int log)
{
	logging = log;
	logCall("SetACLogging %s", boolText(log));
}

void HideVolumeControl(int hide)
{
	logCall("HideVolumeControl %s", boolText(hide));
}

void SetACSound(int sound)
{
	logCall("SetACSound %s", boolText(sound));
}

void SetAdParamsTimeout(int timeout)
{
	logCall("SetAdParamsTimeout %d", timeout);
}

static void show(const char *type, const char *source)
{
	char json[512];

	snprintf(lastAdNets, sizeof lastAdNets, "%s", source);
	snprintf(json, sizeof json, "{\"type\":\"%s\",\"source\":\"%s\",\"test\":%s}", type, source, boolText(test));
	if (adLogData)
		adLogData(json);
	if (adCrashData)
		adCrashData(source, "last_ad_net");
	if (strcmp(type, "rewarded") == 0)
		fire(adRewarded);
	fire(adDismissed);
}

static int display(const char *type)
{
	char first[256];
	const char *sources = textParam("sources");

	if (!ready) {
		fire(adDisplayTimeout);
		return 0;
	}
	if (!*sources)
		return 0;
	snprintf(first, sizeof first, "%.*s", (int)strcspn(sources, ","), sources);
	show(type, first);
	return 1;
}

int DisplayAd(void)
{
	logCall("DisplayAd");
	return display("interstitial");
}

int DisplayRewardedAd(void)
{
	logCall("DisplayRewardedAd");
	return display("rewarded");
}

int IsRewardedAdAvailable(void)
{
	logCall("IsRewardedAdAvailable");
	return ready && *textParam("sources");
}

int IsTimeForAd(void)
{
	logCall("IsTimeForAd");
	return ready;
}

char *GetLastAdNets(void)
{
	logCall("GetLastAdNets");
	return strdup(lastAdNets);
}

char *GetACVersion(void)
{
	logCall("GetACVersion");
	return strdup(VERSION);
}

char *getParamString(const char *key, const char *defaultValue)
{
	logCall("getParamString %s %s", key, defaultValue);
	return copy(param(key) ? param(key) : defaultValue);
}

int getParamInt(const char *key, int defaultValue)
{
	const char *value = param(key);
	char *end;
	long number;

	logCall("getParamInt %s %d", key, defaultValue);
	if (!value || !*value)
		return defaultValue;
	number = strtol(value, &end, 10);
	return *end || number < INT_MIN || number > INT_MAX ? defaultValue : (int)number;
}

int getParamBool(const char *key, int defaultValue)
{
	const char *value = textParam(key);

	logCall("getParamBool %s %s", key, boolText(defaultValue));
	return strcmp(value, "true") == 0 || (strcmp(value, "false") != 0 && defaultValue);
}

char *getParamArray(const char *key, const char *defaultValue)
{
	logCall("getParamArray %s %s", key, defaultValue);
	return copy(param(key) ? param(key) : defaultValue);
}

void ShowBanner(int position)
{
	char json[128];

	logCall("ShowBanner %d", position);
	bannerShown = 1;
	snprintf(json, sizeof json, "{\"type\":\"banner\",\"position\":%d,\"test\":%s}", position, boolText(test));
	if (adLogData)
		adLogData(json);
}

void ClearBanner(void)
{
	logCall("ClearBanner");
	bannerShown = 0;
}

int IsAdDisplaying(void)
{
	logCall("IsAdDisplaying");
	return bannerShown;
}

void AllowDemographicAds(void)
{
	logCall("AllowDemographicAds");
	demographics = 1;
}

char *GetGender(void)
{
	logCall("GetGender");
	return strdup(demographics ? textParam("gender") : "");
}

char *GetAgeRange(void)
{
	logCall("GetAgeRange");
	return strdup(demographics ? textParam("age_range") : "");
}

char *GetACSourceNames(void)
{
	logCall("GetACSourceNames");
	return strdup(textParam("sources"));
}

int RequestAdFromSource(const char *source)
{
	int found = listed(source);

	logCall("RequestAdFromSource %s", source);
	fire(found ? requestSuccess : requestError);
	return found;
}

int DisplayAdFromSource(const char *source)
{
	logCall("DisplayAdFromSource %s", source);
	if (!listed(source)) {
		fire(requestError);
		return 0;
	}
	show("interstitial", source);
	return 1;
}
