/*
 * Stand-in for kwab.dll, the Windows Address Book reader that src/Zentetro/WabReader calls (not the
 * real library). It reads contacts from a plain data file, one "name<TAB>mobile" a line (the
 * mobile may be empty), named by the environment variable KWAB_CONTACTS or else by the appSettings
 * key "contacts" of the running program's .config (relative to that file). It serves the display
 * name (0x3001001E) and the mobile number (0x3A1C001E); every other property reports failure.
 */
#include <stdio.h>
#include <stdlib.h>
#include <string.h>

typedef struct { int cb; int lpb; } SBinary;
typedef struct { int AddrBook; int WabObject; int InstWab; } tWab;

#define MAX_CONTACTS 1024
static char names[MAX_CONTACTS][256];
static char mobiles[MAX_CONTACTS][64];
static int count;

/* The contacts file's path from the program's .config: mono's first argument names the program. */
static int path_from_config(char *path, size_t size)
{
	char args[4096], config[4200], line[1024];
	const char *key = "key=\"contacts\" value=\"";
	FILE *f = fopen("/proc/self/cmdline", "r");
	size_t n = f ? fread(args, 1, sizeof args - 1, f) : 0;
	char *arg = args, *found = NULL;
	if (f)
		fclose(f);
	args[n] = 0;
	while (arg < args + n && !strstr(arg, ".exe"))
		arg += strlen(arg) + 1;
	if (arg >= args + n)
		return 0;
	snprintf(config, sizeof config, "%s.config", arg);
	if (!(f = fopen(config, "r")))
		return 0;
	while (!found && fgets(line, sizeof line, f))
		found = strstr(line, key);
	fclose(f);
	if (!found)
		return 0;
	found += strlen(key);
	found[strcspn(found, "\"")] = 0;
	if (found[0] == '/')
		snprintf(path, size, "%s", found);
	else
		snprintf(path, size, "%.*s%s", (int)(strrchr(config, '/') ? strrchr(config, '/') - config + 1 : 0), config, found);
	return 1;
}

int kWabOpen(tWab *kw)
{
	char path[4200], line[512];
	const char *env = getenv("KWAB_CONTACTS");
	FILE *f;
	if (env)
		snprintf(path, sizeof path, "%s", env);
	else if (!path_from_config(path, sizeof path))
		return 0;
	if (!(f = fopen(path, "r")))
		return 0;
	count = 0;
	while (count < MAX_CONTACTS && fgets(line, sizeof line, f))
	{
		char *tab = strchr(line, '\t');
		line[strcspn(line, "\r\n")] = 0;
		if (line[0] == '#' || !tab)
			continue;
		*tab = 0;
		snprintf(names[count], sizeof names[count], "%s", line);
		snprintf(mobiles[count], sizeof mobiles[count], "%s", tab + 1);
		count++;
	}
	fclose(f);
	kw->AddrBook = 1;
	return 1;
}

void kWabClose(tWab *kw)
{
	kw->AddrBook = 0;
}

int kWabGetNumEntries(tWab *kw)
{
	return kw->AddrBook ? count : 0;
}

/* Entry i is identified by lpb = i + 1. */
int kWabGetEntries(tWab *kw, SBinary *entries, int nBuf)
{
	int i;
	for (i = 0; kw->AddrBook && i < count && i < nBuf; i++)
	{
		entries[i].cb = sizeof(int);
		entries[i].lpb = i + 1;
	}
	return i;
}

int kWabGetProp_String(tWab *kw, SBinary *entry, int propTag, char *str, int lnStr, int useUnicode)
{
	int i = entry->lpb - 1;
	const char *value;
	if (!kw->AddrBook || i < 0 || i >= count || lnStr < 1)
		return 0;
	value = propTag == 0x3001001E ? names[i] : propTag == 0x3A1C001E ? mobiles[i] : NULL;
	if (!value || !value[0])
		return 0;
	snprintf(str, lnStr, "%s", value);
	return 1;
}
