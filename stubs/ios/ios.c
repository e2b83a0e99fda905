/* Stand-in for the iOS device side of 002_TELREVIKiOSNative: its native UP_* functions (MultipeerConnectivity,
   NSProgress, NSData, NSURL, NSError) over a plain in-process model, built by gcc into lib__Internal.so.
   Objects live in a table and travel as "obj<index>" uuids; "" is nil. Peers meet by service type in this process;
   every delegate callback goes through the managed entry registered by CoreXT._Init, with a JSON args map. */
#define _GNU_SOURCE
#include <ctype.h>
#include <dlfcn.h>
#include <stdarg.h>
#include <stdio.h>
#include <stdlib.h>
#include <string.h>

typedef char *(*Entry)(const char *id, const char *args);
static Entry cb;
void UP_CoreXT_setCallback(Entry e) { cb = e; }

typedef struct {
	char cls[64], *name, *type, *info, *opt, *ident, *adesc, *h[4]; /* name: displayName, path, description */
	int peer, session, dlg, browser, vc, on, pend, enc, cancellable, pausable, cancelled, paused, link[64], nlink;
	long long total, done; unsigned min, max; unsigned char *bytes; int len; /* len: NSData length, NSError code */
} O;
static O nil, *T[1 << 20] = {&nil}; /* T[0] is nil */
static int nT = 1;

static int newo(const char *cls) { O *o = calloc(1, sizeof *o); snprintf(o->cls, sizeof o->cls, "%s", cls); o->cancellable = 1; o->min = 2; o->max = 8; T[nT] = o; return nT++; }
static int I(const char *u) { int i = u && !strncmp(u, "obj", 3) ? atoi(u + 3) : 0; return i > 0 && i < nT ? i : 0; }
static int is(int i, const char *cls) { return !strcmp(T[i]->cls, cls); }
static char *S(const char *s) { return s ? strdup(s) : NULL; }
static char *U(int i) { char b[16] = ""; if (i) sprintf(b, "obj%d", i); return strdup(b); }
static int err(int code, const char *desc) { int e = newo("NSError"); T[e]->len = code; T[e]->name = S(desc); return e; }
static int data(const void *b, int n) { int d = newo("NSData"); T[d]->bytes = malloc(n + 1); memcpy(T[d]->bytes, b, n); T[d]->len = n; return d; }

/* The args map: spec "key:t ..." with t = o (object, "" for nil), s (string), i (int), j (raw JSON, null for nil). */
static char *A(const char *spec, ...) {
	va_list ap; char *b = malloc(1 << 16), *p = b, k[64], t; int n;
	va_start(ap, spec); *p++ = '{';
	for (; sscanf(spec, " %63[^:]:%c%n", k, &t, &n) == 2; spec += n) {
		p += sprintf(p, "%s\"%s\":", p > b + 1 ? "," : "", k);
		if (t == 'o') { int i = va_arg(ap, int); p += sprintf(p, i ? "\"obj%d\"" : "\"\"", i); continue; }
		if (t == 'i') { p += sprintf(p, "%d", va_arg(ap, int)); continue; }
		const char *s = va_arg(ap, const char *);
		if (!s || t == 'j') { p += sprintf(p, "%s", s ? s : "null"); continue; }
		for (*p++ = '"'; *s; s++) p += (unsigned char)*s < 32 ? sprintf(p, "\\u%04x", *s) : sprintf(p, *s == '"' || *s == '\\' ? "\\%c" : "%c", *s);
		*p++ = '"';
	}
	strcpy(p, "}"); va_end(ap); return b;
}
static char *call(const char *id, char *args) { char *r = id && *id && cb ? cb(id, args) : NULL; free(args); return r; }
static void fire(int o, int slot, char *args) { free(call(T[o]->h[slot], args)); }
static void once(const char *id, char *args) { free(call(id, args)); if (id && *id && cb) cb(id, NULL); } /* a block, then its release */
static void seth(const char *o, int slot, const char *id) { O *x = T[I(o)]; free(x->h[slot]); x->h[slot] = S(id); }

/* NSObject and the protocol proxies */
static const char *classes = " NSObject NSProgress NSData NSURL NSError MCPeerID MCSession MCNearbyServiceAdvertiser MCNearbyServiceBrowser MCAdvertiserAssistant MCBrowserViewController UP_MCSessionDelegate UP_MCNearbyServiceAdvertiserDelegate UP_MCNearbyServiceBrowserDelegate UP_MCAdvertiserAssistantDelegate UP_MCBrowserViewControllerDelegate ";
static int known(const char *c) { char b[80]; snprintf(b, sizeof b, " %s ", c ? c : ""); return strstr(classes, b) != NULL; }
char *UP_NSObject_alloc_init(const char *c) { return known(c) ? U(newo(c)) : strdup(""); }
/* A class answers for the selectors this stand-in implements for it: "init", or a UP_<class>_[get_|alloc_]<selector>. */
int UP_NSObject_instancesRespondToSelector(const char *c, const char *sel) {
	char m[256], f[400]; const char *pre[] = {"", "get_", "alloc_"}; int i, r = known(c) && !strcmp(sel, "init"); Dl_info d;
	if (!known(c) || r) return r;
	for (snprintf(m, sizeof m, "%s", sel), i = 0; m[i]; i++) if (m[i] == ':') m[i] = '_';
	dladdr((void *)UP_NSObject_alloc_init, &d); void *h = dlopen(d.dli_fname, RTLD_LAZY | RTLD_NOLOAD);
	for (i = 0; i < 3 && !r; i++) { snprintf(f, sizeof f, "UP_%s_%s%s", c, pre[i], m); r = dlsym(h, f) != NULL; }
	dlclose(h); return r;
}
void UP_ProtocolBase_add_optionals(const char *o, const char *list) { free(T[I(o)]->opt); T[I(o)]->opt = S(list); }
#define H(C, sel, k) void UP_##C##Delegate_set__##sel##__handler(const char *o, const char *v) { seth(o, k, v); }
H(MCSession, session_didFinishReceivingResourceWithName_fromPeer_atURL_withError, 0) H(MCSession, session_didReceiveData_fromPeer, 1)
H(MCSession, session_didStartReceivingResourceWithName_fromPeer_withProgress, 2) H(MCSession, session_peer_didChangeState, 3)
H(MCNearbyServiceAdvertiser, advertiser_didNotStartAdvertisingPeer, 0)
H(MCNearbyServiceBrowser, browser_didNotStartBrowsingForPeers, 0) H(MCNearbyServiceBrowser, browser_foundPeer_withDiscoveryInfo, 1)
H(MCNearbyServiceBrowser, browser_lostPeer, 2)
H(MCAdvertiserAssistant, advertiserAssistantDidDismissInvitation, 0) H(MCAdvertiserAssistant, advertiserAssitantWillPresentInvitation, 1)
H(MCBrowserViewController, browserViewController_shouldPresentNearbyPeer_withDiscoveryInfo, 0)
H(MCBrowserViewController, browserViewControllerDidFinish, 1) H(MCBrowserViewController, browserViewControllerWasCancelled, 2)

/* property accessors */
#define GET(C, p, t, f) t UP_##C##_get_##p(const char *o) { return T[I(o)]->f; }
#define NUM(C, p, t, f) GET(C, p, t, f) void UP_##C##_set_##p(const char *o, t v) { T[I(o)]->f = v; }
#define STR(C, p, f) char *UP_##C##_get_##p(const char *o) { return S(T[I(o)]->f); }
#define REF(C, p, f) char *UP_##C##_get_##p(const char *o) { return U(T[I(o)]->f); }
#define DLG(C) REF(C, delegate, dlg) void UP_##C##_set_delegate(const char *o, const char *v) { T[I(o)]->dlg = I(v); }
NUM(NSProgress, totalUnitCount, long long, total) NUM(NSProgress, completedUnitCount, long long, done)
NUM(NSProgress, pausable, int, pausable) NUM(NSProgress, cancellable, int, cancellable)
GET(NSProgress, cancelled, int, cancelled) GET(NSProgress, paused, int, paused)
NUM(MCBrowserViewController, maximumNumberOfPeers, unsigned, max) NUM(MCBrowserViewController, minimumNumberOfPeers, unsigned, min)
GET(NSData, length, int, len) GET(NSError, code, int, len) STR(NSError, localizedDescription, name) STR(NSURL, path, name)
STR(MCPeerID, displayName, name) STR(MCSession, securityIdentity, ident) GET(MCSession, encryptionPreference, int, enc)
STR(MCNearbyServiceAdvertiser, serviceType, type) STR(MCNearbyServiceAdvertiser, discoveryInfo, info)
STR(MCNearbyServiceBrowser, serviceType, type) STR(MCAdvertiserAssistant, serviceType, type) STR(MCAdvertiserAssistant, discoveryInfo, info)
REF(MCSession, myPeerID, peer) REF(MCNearbyServiceAdvertiser, myPeerID, peer) REF(MCNearbyServiceBrowser, myPeerID, peer)
REF(MCAdvertiserAssistant, session, session) REF(MCBrowserViewController, session, session) REF(MCBrowserViewController, browser, browser)
DLG(MCSession) DLG(MCNearbyServiceAdvertiser) DLG(MCNearbyServiceBrowser) DLG(MCAdvertiserAssistant) DLG(MCBrowserViewController)

/* Foundation */
char *UP_NSData_alloc_initWithBytes_length_(const char *c, const void *b, int n) { return U(data(b, n)); }
void UP_NSData_getBytes_length_(const char *o, void *b, int n) { O *d = T[I(o)]; memcpy(b, d->bytes, n < d->len ? n : d->len); }
static int fileurl(const char *path) { int u = newo("NSURL"); T[u]->name = S(path); return u; }
char *UP_NSURL_alloc_initFileURLWithPath_(const char *c, const char *path) { return U(fileurl(path)); }
char *UP_NSProgress_currentProgress(void) { return strdup(""); } /* nothing here makes a progress current */
char *UP_NSProgress_get_localizedDescription(const char *o) {
	O *p = T[I(o)]; char b[64]; snprintf(b, sizeof b, "%lld%% completed", p->total > 0 ? p->done * 100 / p->total : 0);
	return S(p->name ? p->name : b);
}
char *UP_NSProgress_get_localizedAdditionalDescription(const char *o) {
	O *p = T[I(o)]; char b[64]; snprintf(b, sizeof b, "%lld of %lld", p->done, p->total);
	return S(p->adesc ? p->adesc : b);
}
void UP_NSProgress_set_localizedDescription(const char *o, const char *v) { free(T[I(o)]->name); T[I(o)]->name = S(v); }
void UP_NSProgress_set_localizedAdditionalDescription(const char *o, const char *v) { free(T[I(o)]->adesc); T[I(o)]->adesc = S(v); }
void UP_NSProgress_set_cancellationHandler(const char *o, const char *v) { seth(o, 0, v); }
void UP_NSProgress_set_pausingHandler(const char *o, const char *v) { seth(o, 1, v); }
void UP_NSProgress_cancel(const char *o) { O *p = T[I(o)]; if (!p->cancelled) { p->cancelled = 1; fire(I(o), 0, A("")); } }
void UP_NSProgress_pause(const char *o) { O *p = T[I(o)]; if (!p->paused) { p->paused = 1; fire(I(o), 1, A("")); } }

/* sessions: link[] holds the connected sessions */
char *UP_MCPeerID_alloc_initWithDisplayName_(const char *c, const char *n) { int p = newo("MCPeerID"); T[p]->name = S(n); return U(p); }
char *UP_MCSession_alloc_initWithPeer_securityIdentity_encryptionPreference_(const char *c, const char *peer, const char *ident, int enc) {
	int s = newo("MCSession"); T[s]->peer = I(peer); T[s]->ident = S(ident); T[s]->enc = enc; return U(s);
}
char *UP_MCSession_alloc_initWithPeer_(const char *c, const char *peer) { return UP_MCSession_alloc_initWithPeer_securityIdentity_encryptionPreference_(c, peer, NULL, 0); }
static void tell(int s, int peer, int state) { fire(T[s]->dlg, 3, A("session:o peerID:o state:i", s, peer, state)); }
static void unlist(int o, int x) { O *a = T[o]; for (int k = 0; k < a->nlink; k++) if (a->link[k] == x) a->link[k--] = a->link[--a->nlink]; }
static int linked(int s, int peer) { for (int k = 0; k < T[s]->nlink; k++) if (T[T[s]->link[k]]->peer == peer) return T[s]->link[k]; return 0; }
static void connect(int a, int b) { /* a already told Connecting */
	tell(b, T[a]->peer, 1); T[a]->link[T[a]->nlink++] = b; T[b]->link[T[b]->nlink++] = a; tell(a, T[b]->peer, 2); tell(b, T[a]->peer, 2);
}
static void part(int a, int b) { unlist(a, b); unlist(b, a); tell(a, T[b]->peer, 0); tell(b, T[a]->peer, 0); }
char *UP_MCSession_get_connectedPeers(const char *o) {
	O *s = T[I(o)]; char *b = malloc(64 + 48 * s->nlink), *p = b + sprintf(b, "[");
	for (int k = 0; k < s->nlink; k++) p += sprintf(p, "%s{\"@uuid\":\"obj%d\",\"@class\":\"MCPeerID\"}", k ? "," : "", T[s->link[k]]->peer);
	strcpy(p, "]"); return b;
}
void UP_MCSession_disconnect(const char *o) { while (T[I(o)]->nlink) part(I(o), T[I(o)]->link[0]); }
void UP_MCSession_cancelConnectPeer_(const char *o, const char *peer) { int b = linked(I(o), I(peer)); if (b) part(I(o), b); }
/* connection data: "obj<session> obj<peer>", this session's offer to that peer */
void UP_MCSession_nearbyConnectionDataForPeer_withCompletionHandler_(const char *o, const char *peer, const char *h) {
	char b[40]; int n = sprintf(b, "obj%d obj%d", I(o), I(peer)); once(h, A("connectionData:o error:o", data(b, n), 0));
}
void UP_MCSession_connectPeer_withNearbyConnectionData_(const char *o, const char *peer, const char *d) {
	int a = I(o), b = 0, me = 0; O *x = T[I(d)]; char s[40] = "";
	memcpy(s, x->bytes ? (char *)x->bytes : "", x->len < 39 ? x->len : 39);
	sscanf(s, "obj%d obj%d", &b, &me);
	tell(a, I(peer), 1);
	if (b > 0 && b < nT && is(b, "MCSession") && T[b]->peer == I(peer) && me == T[a]->peer && !linked(a, I(peer))) connect(a, b);
	else tell(a, I(peer), 0);
}
int UP_MCSession_sendData_toPeers_withMode_error_(const char *o, const char *d, const char *peers, int mode, const char *e) {
	int a = I(o), sent = 0, missed = 0; const char *p = peers;
	while (p && (p = strstr(p, "\"@uuid\":\""))) {
		int b = linked(a, I(p += 9));
		if (!b) { missed++; continue; }
		sent++; fire(T[b]->dlg, 1, A("session:o data:o peerID:o", b, data(T[I(d)]->bytes, T[I(d)]->len), T[a]->peer));
	}
	return sent && !missed;
}
char *UP_MCSession_sendResourceAtURL_withName_toPeer_withCompletionHandler_(const char *o, const char *url, const char *name, const char *peer, const char *h) {
	int a = I(o), b = linked(a, I(peer)), p = newo("NSProgress"), r, e = 0; char dir[] = "/tmp/up-resource-XXXXXX", path[4200], buf[4096]; size_t n;
	FILE *in = b && T[I(url)]->name ? fopen(T[I(url)]->name, "rb") : NULL, *out;
	if (!in) e = err(b ? 2 : 1, b ? "The resource file cannot be read." : "The peer is not connected.");
	else {
		fseek(in, 0, SEEK_END); T[p]->total = ftell(in); rewind(in);
		r = newo("NSProgress"); T[r]->total = T[p]->total;
		fire(T[b]->dlg, 2, A("session:o resourceName:s peerID:o progress:o", b, name, T[a]->peer, r));
		snprintf(path, sizeof path, "%s/%s", mkdtemp(dir), name);
		out = fopen(path, "wb");
		while (out && !T[p]->cancelled && !T[r]->cancelled && (n = fread(buf, 1, sizeof buf, in)) > 0) { fwrite(buf, 1, n, out); T[p]->done += n; T[r]->done += n; }
		if (out) fclose(out);
		fclose(in);
		if (!out || T[p]->cancelled || T[r]->cancelled) e = err(out ? 5 : 0, out ? "The transfer was cancelled." : "The resource cannot be written.");
		fire(T[b]->dlg, 0, A("session:o resourceName:s peerID:o localURL:o error:o", b, name, T[a]->peer, e ? 0 : fileurl(path), e));
	}
	once(h, A("error:o", e));
	return U(p);
}

/* discovery: advertisers, assistants and browsers that are on meet by service type */
static void shown(int v, int peer, const char *info, int lost) { /* a browser view controller's list of peers */
	O *d = T[T[v]->dlg]; char *r; int ok = 1;
	unlist(v, peer);
	if (lost) return;
	if (d->opt && strstr(d->opt, "\"browserViewController:shouldPresentNearbyPeer:withDiscoveryInfo:\"")) {
		r = call(d->h[0], A("browserViewController:o peerID:o info:j", v, peer, info)); ok = r && !strcmp(r, "true"); free(r);
	}
	if (ok) T[v]->link[T[v]->nlink++] = peer;
}
static void meet(int x, int lost) {
	for (int i = 1; i < nT; i++) {
		O *o = T[i]; int xb = is(x, "MCNearbyServiceBrowser"), b = xb ? x : i, ad = xb ? i : x;
		if (!o->on || !o->type || strcmp(o->type, T[x]->type) || o->peer == T[x]->peer || xb == is(i, "MCNearbyServiceBrowser")) continue;
		if (T[b]->vc) shown(T[b]->vc, T[ad]->peer, T[ad]->info, lost);
		else if (lost) fire(T[b]->dlg, 2, A("browser:o peerID:o", b, T[ad]->peer));
		else fire(T[b]->dlg, 1, A("browser:o peerID:o info:j", b, T[ad]->peer, T[ad]->info));
	}
}
static int valid(const char *t) { /* a Bonjour service type: 1-15 lower-case ASCII letters, digits and hyphens */
	int n = 0; for (; t && (islower(t[n]) || isdigit(t[n]) || t[n] == '-'); n++); return t && !t[n] && n > 0 && n < 16;
}
static void start(int x, const char *fail) {
	if (T[x]->on) return;
	if (valid(T[x]->type)) { T[x]->on = 1; meet(x, 0); }
	else if (fail) fire(T[x]->dlg, 0, A(fail, x, err(2, "The service type is not valid.")));
}
static void stop(int x) { if (T[x]->on && !is(x, "MCNearbyServiceBrowser")) meet(x, 1); T[x]->on = 0; }
static int adv(const char *c, int peer, const char *info, const char *t, int s) {
	int x = newo(c); T[x]->peer = peer; T[x]->info = S(info); T[x]->type = S(t); T[x]->session = s; return x;
}
char *UP_MCNearbyServiceAdvertiser_alloc_initWithPeer_discoveryInfo_serviceType_(const char *c, const char *peer, const char *info, const char *t) { return U(adv(c, I(peer), info, t, 0)); }
char *UP_MCNearbyServiceBrowser_alloc_initWithPeer_serviceType_(const char *c, const char *peer, const char *t) { return U(adv(c, I(peer), NULL, t, 0)); }
char *UP_MCAdvertiserAssistant_alloc_initWithServiceType_discoveryInfo_session_(const char *c, const char *t, const char *info, const char *s) { return U(adv(c, T[I(s)]->peer, info, t, I(s))); }
void UP_MCNearbyServiceAdvertiser_startAdvertisingPeer(const char *o) { start(I(o), "advertiser:o error:o"); }
void UP_MCNearbyServiceBrowser_startBrowsingForPeers(const char *o) { start(I(o), "browser:o error:o"); }
void UP_MCAdvertiserAssistant_start(const char *o) { start(I(o), NULL); }
void UP_MCNearbyServiceAdvertiser_stopAdvertisingPeer(const char *o) { stop(I(o)); }
void UP_MCNearbyServiceBrowser_stopBrowsingForPeers(const char *o) { stop(I(o)); }
void UP_MCAdvertiserAssistant_stop(const char *o) { stop(I(o)); }

/* invitations: an assistant shows the invitation to its user; a bare advertiser has no handler here and declines */
static void invite(const char *type, int peer, int s) {
	tell(s, peer, 1);
	for (int i = 1; i < nT; i++)
		if (T[i]->on && T[i]->peer == peer && is(i, "MCAdvertiserAssistant") && !strcmp(T[i]->type, type) && !T[i]->pend) {
			T[i]->pend = s; fire(T[i]->dlg, 1, A("advertiserAssistant:o", i)); return;
		}
	tell(s, peer, 0);
}
void UP_MCNearbyServiceBrowser_invitePeer_toSession_withContext_timeout_(const char *o, const char *peer, const char *s, const char *ctx, double t) { invite(T[I(o)]->type, I(peer), I(s)); }

/* the browser view controller: shown as soon as it is made, so its browser browses */
static char *bvc(int b, int s) { int v = newo("MCBrowserViewController"); T[v]->browser = b; T[v]->session = s; T[b]->vc = v; T[b]->on = 0; start(b, NULL); return U(v); }
char *UP_MCBrowserViewController_alloc_initWithBrowser_session_(const char *c, const char *b, const char *s) { return bvc(I(b), I(s)); }
char *UP_MCBrowserViewController_alloc_initWithServiceType_session_(const char *c, const char *t, const char *s) {
	return bvc(adv("MCNearbyServiceBrowser", T[I(s)]->peer, NULL, t, 0), I(s));
}
void UP_MCBrowserViewController_browser_foundPeer_withDiscoveryInfo_(const char *o, const char *b, const char *peer, const char *info) { shown(I(o), I(peer), info, 0); }
void UP_MCBrowserViewController_browser_lostPeer_(const char *o, const char *b, const char *peer) { shown(I(o), I(peer), NULL, 1); }

/* Stand-in only, no iOS counterpart: the user's tap on the system UI. On an MCAdvertiserAssistant's invitation:
   "Accept" (anything else declines). On an MCBrowserViewController: "Done" (enabled once minimumNumberOfPeers,
   this device included, are in the session), "Cancel", or a shown peer's display name, which invites that peer
   while the session is under maximumNumberOfPeers. Returns 1 when the button was there to tap. */
int UP_StandInOnly_tap(const char *o, const char *button) {
	int x = I(o), s = T[x]->session, k;
	if (is(x, "MCAdvertiserAssistant")) {
		if (!T[x]->pend) return 0;
		k = T[x]->pend; T[x]->pend = 0;
		fire(T[x]->dlg, 0, A("advertiserAssistant:o", x));
		if (!strcmp(button, "Accept")) connect(k, s); else tell(k, T[x]->peer, 0);
		return 1;
	}
	if (!is(x, "MCBrowserViewController")) return 0;
	if (!strcmp(button, "Cancel")) { fire(T[x]->dlg, 2, A("browserViewController:o", x)); return 1; }
	if (!strcmp(button, "Done") && T[s]->nlink + 1u >= T[x]->min) { fire(T[x]->dlg, 1, A("browserViewController:o", x)); return 1; }
	for (k = 0; k < T[x]->nlink; k++)
		if (!strcmp(T[T[x]->link[k]]->name, button) && T[s]->nlink + 1u < T[x]->max) { invite(T[T[x]->browser]->type, T[x]->link[k], s); return 1; }
	return 0;
}
