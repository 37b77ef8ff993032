/* Stand-in for the three Win32 ini-file calls of kernel32 that netbank declares with
   [DllImport("kernel32")]: GetPrivateProfileInt, GetPrivateProfileString and
   WritePrivateProfileString, on a plain ini file of [section] and key=value lines.
   Sections and keys match without regard to case; values are trimmed. The build compiles
   it to libkernel32.so beside netbank.exe, where Mono finds it by name. */
#include <ctype.h>
#include <stdio.h>
#include <stdlib.h>
#include <string.h>
#include <strings.h>

/* The program joins paths with backslashes. */
static char *unix_path(const char *file)
{
	char *path = strdup(file), *p;
	for (p = path; *p; p++) if (*p == '\\') *p = '/';
	return path;
}

static char *trim(char *s)
{
	char *end;
	while (isspace((unsigned char)*s)) s++;
	end = s + strlen(s);
	while (end > s && isspace((unsigned char)end[-1])) *--end = 0;
	return s;
}

/* The section's name if the line is a section header, else NULL; the line is changed. */
static char *section_of(char *line)
{
	char *s = trim(line), *end = s + strlen(s);
	if (*s != '[' || end[-1] != ']') return NULL;
	end[-1] = 0;
	return trim(s + 1);
}

/* The key of a key=value line and, in *value, its value; NULL if the line has none. */
static char *key_of(char *line, char **value)
{
	char *eq = strchr(line, '=');
	if (!eq) return NULL;
	*eq = 0;
	*value = trim(eq + 1);
	return trim(line);
}

/* Copies the value of section/key into out (size bytes); returns 0 when it is not there. */
static int find(const char *section, const char *key, char *out, size_t size, const char *file)
{
	char line[4096], *path = unix_path(file), *name, *k, *v;
	int in = 0, found = 0;
	FILE *f = fopen(path, "r");
	free(path);
	if (!f) return 0;
	while (!found && fgets(line, sizeof line, f))
	{
		char copy[4096];
		strcpy(copy, line);
		if ((name = section_of(copy))) in = strcasecmp(name, section) == 0;
		else if (in && (k = key_of(line, &v)) && strcasecmp(k, key) == 0)
		{
			snprintf(out, size, "%s", v);
			found = 1;
		}
	}
	fclose(f);
	return found;
}

int GetPrivateProfileInt(const char *section, const char *key, int def, const char *file)
{
	char value[256];
	return find(section, key, value, sizeof value, file) ? atoi(value) : def;
}

int GetPrivateProfileString(const char *section, const char *key, const char *def,
	char *out, int size, const char *file)
{
	if (size <= 0) return 0;
	if (!find(section, key, out, size, file))
	{
		char *copy = strdup(def ? def : "");
		snprintf(out, size, "%s", trim(copy));
		free(copy);
	}
	return (int)strlen(out);
}

/* Sets section/key to value (a NULL value deletes the key), creating the file, the section
   and the key as needed. */
int WritePrivateProfileString(const char *section, const char *key, const char *value, const char *file)
{
	char *path = unix_path(file), *text = NULL, *line, *next;
	size_t length = 0;
	int in = 0, seen = 0, done = 0;
	FILE *f = fopen(path, "r");
	if (f)
	{
		fseek(f, 0, SEEK_END);
		length = (size_t)ftell(f);
		rewind(f);
		text = calloc(length + 1, 1);
		length = fread(text, 1, length, f);
		fclose(f);
	}
	f = fopen(path, "w");
	free(path);
	if (!f) { free(text); return 0; }
	for (line = text; line && *line; line = next)
	{
		char copy[4096], *name, *k, *v;
		next = strchr(line, '\n');
		if (next) *next++ = 0;
		snprintf(copy, sizeof copy, "%s", line);
		name = section_of(copy);
		if (name && in && !done && value) { fprintf(f, "%s=%s\n", key, value); done = 1; }
		if (name) { in = strcasecmp(name, section) == 0; seen |= in; }
		else
		{
			snprintf(copy, sizeof copy, "%s", line);
			if (in && !done && (k = key_of(copy, &v)) && strcasecmp(k, key) == 0)
			{
				if (value) fprintf(f, "%s=%s\n", key, value);
				done = 1;
				continue;
			}
		}
		fprintf(f, "%s\n", line);
	}
	if (!done && value)
	{
		if (!seen) fprintf(f, "[%s]\n", section);
		fprintf(f, "%s=%s\n", key, value);
	}
	fclose(f);
	free(text);
	return 1;
}
