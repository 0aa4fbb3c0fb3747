/* Part of the native stand-ins (stubs/native): reading a whole file, shared by JalreLinLinker.c and
 * FileOpenWithPreview.c. */
#include <stdio.h>
#include <stdlib.h>

/* Reads a whole file; returns NULL when it cannot be read. */
static char *ReadWholeFile(const char *path, long *pnLen)
{
	FILE *fp;
	char *buf;
	long n;

	if (path == NULL || (fp = fopen(path, "rb")) == NULL)
		return NULL;
	if (fseek(fp, 0, SEEK_END) != 0 || (n = ftell(fp)) < 0 || fseek(fp, 0, SEEK_SET) != 0) {
		fclose(fp);
		return NULL;
	}
	buf = (char *)malloc(n + 1);
	if (buf == NULL || (long)fread(buf, 1, n, fp) != n) {
		free(buf);
		fclose(fp);
		return NULL;
	}
	fclose(fp);
	buf[n] = '\0';
	*pnLen = n;
	return buf;
}
