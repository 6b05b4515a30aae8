/*
 * Stands in for ElroZoUtil.dll, the native library with which 006's NspDiscoveryCtrl finds
 * LORRITOR phone systems (NSP cabinets) and checks an extension's password against one. Neither
 * the library nor a phone system is here, so it asks the phone-system stand-in instead, with one
 * UDP datagram, and waits up to two seconds for its one-datagram answer:
 *
 *   "DISCOVER"                             ->  "NSP|<name>"
 *   "VALIDATE|<extension>|<password>|<t>"  ->  "VALID|true" or "VALID|false"
 *
 * <t> is NspDiscoveryCtrl.AppType (1 VIP, 2 video viewer, 3 media manager). Discovery asks each
 * address of the setting LORRITOR_NSP_DISCOVERY (comma separated, e.g. 127.0.0.1; unset: none,
 * so nothing is found) instead of broadcasting on the LAN; validation asks the address the user
 * gave. Both use the port LORRITOR_NSP_DISCOVERY_PORT (default 59099). The answers returned are
 * the XML that NspDiscoveryCtrl parses; each function keeps its answer in its own buffer.
 */
#include <arpa/inet.h>
#include <ifaddrs.h>
#include <net/if.h>
#include <netinet/in.h>
#include <stdio.h>
#include <stdlib.h>
#include <string.h>
#include <sys/socket.h>
#include <sys/time.h>
#include <unistd.h>

#define EXPORT __attribute__((visibility("default")))

static int discovery_port(void)
{
	const char *port = getenv("LORRITOR_NSP_DISCOVERY_PORT");
	return (port && atoi(port) > 0) ? atoi(port) : 59099;
}

/* Sends request to address and puts the answer in reply; -1 if the address is invalid, 0 if
 * nothing answered, else the answer's length. */
static int ask(const char *address, const char *request, char *reply, size_t size)
{
	struct sockaddr_in to;
	struct timeval timeout = { 2, 0 };
	int sock, length;

	memset(&to, 0, sizeof(to));
	to.sin_family = AF_INET;
	to.sin_port = htons(discovery_port());
	if (inet_pton(AF_INET, address, &to.sin_addr) != 1)
		return -1;

	sock = socket(AF_INET, SOCK_DGRAM, 0);
	if (sock < 0)
		return 0;
	setsockopt(sock, SOL_SOCKET, SO_RCVTIMEO, &timeout, sizeof(timeout));
	length = 0;
	if (connect(sock, (struct sockaddr *)&to, sizeof(to)) == 0
	    && send(sock, request, strlen(request), 0) >= 0) {
		length = recv(sock, reply, size - 1, 0);
		if (length < 0)
			length = 0;
	}
	close(sock);
	reply[length] = '\0';
	return length;
}

/* Appends text to out with the XML special characters escaped. */
static void append_escaped(char *out, size_t size, const char *text)
{
	size_t used = strlen(out);
	for (; *text && used + 7 < size; text++) {
		const char *entity = *text == '&' ? "&amp;" : *text == '<' ? "&lt;" : *text == '>' ? "&gt;" : NULL;
		if (entity) {
			strcpy(out + used, entity);
			used += strlen(entity);
		} else {
			out[used++] = *text;
			out[used] = '\0';
		}
	}
}

/* Number of IPv4 addresses of this machine's interfaces that are up, loopback included. */
EXPORT int LorritorTestNsp(void)
{
	struct ifaddrs *list, *item;
	int count = 0;

	if (getifaddrs(&list) != 0)
		return 0;
	for (item = list; item; item = item->ifa_next)
		if (item->ifa_addr && item->ifa_addr->sa_family == AF_INET && (item->ifa_flags & IFF_UP))
			count++;
	freeifaddrs(list);
	return count;
}

EXPORT const char *LorritorDiscoverNsp(void)
{
	static char xml[16384];
	char found[12288] = "", addresses[1024] = "", reply[256], *address, *rest;
	const char *setting = getenv("LORRITOR_NSP_DISCOVERY");
	int tries = 0, count = 0;

	if (setting)
		snprintf(addresses, sizeof(addresses), "%s", setting);
	for (address = strtok_r(addresses, ", ", &rest); address; address = strtok_r(NULL, ", ", &rest)) {
		tries++;
		if (ask(address, "DISCOVER", reply, sizeof(reply)) > 0 && strncmp(reply, "NSP|", 4) == 0
		    && strlen(found) + strlen(reply) + 64 < sizeof(found)) {
			reply[strcspn(reply, "\r\n")] = '\0';
			strcat(found, "<Ip><Addr>");
			append_escaped(found, sizeof(found), address);
			strcat(found, "</Addr><Name>");
			append_escaped(found, sizeof(found), reply + 4);
			strcat(found, "</Name></Ip>");
			count++;
		}
	}

	snprintf(xml, sizeof(xml),
	         "<NspDiscovery><Error><Number>0</Number><Message></Message></Error><Tries>%d</Tries>"
	         "<IpList><NspCount>%d</NspCount>%s</IpList></NspDiscovery>", tries, count, found);
	return xml;
}

EXPORT const char *ValidateExtensionPassword(const char *nspAddress, const char *extension, const char *password, int applicationType)
{
	static char xml[1024];
	char request[256], reply[256], message[128] = "";
	int number = 0, length;
	const char *valid = "false";

	snprintf(request, sizeof(request), "VALIDATE|%s|%s|%d", extension, password, applicationType);
	length = ask(nspAddress, request, reply, sizeof(reply));
	if (length < 0) {
		number = 2;
		append_escaped(message, sizeof(message), "Invalid phone system address");
	} else if (length == 0) {
		number = 3;
		append_escaped(message, sizeof(message), "No answer from the phone system");
	} else if (strncmp(reply, "VALID|true", 10) == 0) {
		valid = "true";
	}

	snprintf(xml, sizeof(xml),
	         "<ExtVmValidation><Error><Number>%d</Number><Message>%s</Message></Error>"
	         "<ValidationResults>%s</ValidationResults></ExtVmValidation>", number, message, valid);
	return xml;
}
