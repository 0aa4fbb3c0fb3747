/*
 * Stand-in for JalreLinLinker.dll, the product's native converter of its old binary formats
 * (.tp2/.tp3 documents, .sid tables) and its scanner bridge. Built as libJalreLinLinker.so
 * beside Alvelio.exe:  gcc -shared -fPIC -O2 -o libJalreLinLinker.so JalreLinLinker.c
 *
 * The real converter cannot be had and the old binary formats are undocumented, so
 * OpenOldVersinFile and OpenOldTableFile do NOT convert anything. They only accept an input
 * that already holds the converter's XML records, the text that ItiDocument.ParsingXML reads:
 * an optional UTF-8 byte order mark, then records of the form "<tag>value</tag>" separated by
 * "\r\r\n" (a value may run over several records up to its "</tag>"). Such an input is copied
 * byte for byte to the output path and 1 is returned; any other input (a real old binary file)
 * returns 0 and writes nothing.
 *
 * The scanner is a device: ScanImage copies the image file named by the environment variable
 * ALVELIO_SCANNER_IMAGE (a BMP, as a scanner driver delivers; the print-adjust recognition reads
 * it as BMP) to the requested file. SelectScanner has no scanner list to show.
 * SaveAsOldTableFile is declared but never called, so it is not provided.
 */
#include <stdio.h>
#include <stdlib.h>
#include <string.h>

#include "ReadWholeFile.h"

static int WriteWholeFile(const char *path, const char *buf, long n)
{
	FILE *fp;
	int ok;

	if (path == NULL || (fp = fopen(path, "wb")) == NULL)
		return 0;
	ok = (long)fwrite(buf, 1, n, fp) == n;
	if (fclose(fp) != 0)
		ok = 0;
	return ok;
}

/* True when buf holds the converter's record text: no NUL byte, "\r\r\n" record separators,
 * and a first record "<tag>" (after an optional UTF-8 BOM) whose "</tag>" occurs later on. */
static int IsConverterRecordText(const char *buf, long n)
{
	const char *p = buf, *pEnd;
	char szClose[256];
	size_t nTag;

	if (memchr(buf, '\0', n) != NULL)
		return 0;
	if (n >= 3 && (unsigned char)p[0] == 0xEF && (unsigned char)p[1] == 0xBB &&
		(unsigned char)p[2] == 0xBF)
		p += 3;
	if (*p != '<' || strstr(p, "\r\r\n") == NULL)
		return 0;
	p++;
	if (!((*p >= 'A' && *p <= 'Z') || (*p >= 'a' && *p <= 'z') || *p == '_'))
		return 0;
	pEnd = strchr(p, '>');
	if (pEnd == NULL)
		return 0;
	nTag = (size_t)(pEnd - p);
	if (nTag + 4 > sizeof(szClose) || memchr(p, '\r', nTag) != NULL || memchr(p, '\n', nTag) != NULL)
		return 0;
	snprintf(szClose, sizeof(szClose), "</%.*s>", (int)nTag, p);
	return strstr(pEnd, szClose) != NULL;
}

static int CopyRecordFile(const char *strOpenFileName, const char *strTmpXmlFile)
{
	long n = 0;
	char *buf = ReadWholeFile(strOpenFileName, &n);
	int nRet = 0;

	if (buf == NULL)
		return 0;
	if (IsConverterRecordText(buf, n) && WriteWholeFile(strTmpXmlFile, buf, n))
		nRet = 1;
	free(buf);
	return nRet;
}

/* Old document (.tp2/.tp3) to record text. 1 on success, 0 otherwise. */
int OpenOldVersinFile(const char *strOpenFileName, const char *strTmpXmlFile)
{
	return CopyRecordFile(strOpenFileName, strTmpXmlFile);
}

/* Old table (.sid) to record text. 1 on success, 0 otherwise. */
int OpenOldTableFile(const char *strOpenFileName, const char *strTmpXmlFile)
{
	return CopyRecordFile(strOpenFileName, strTmpXmlFile);
}

/* "Scans" into strOutFile: copies $ALVELIO_SCANNER_IMAGE there. Nonzero on success, 0 when the
 * variable is unset or the file cannot be read or written. hWnd is not used. */
int ScanImage(const char *strOutFile, void *hWnd)
{
	const char *strSource = getenv("ALVELIO_SCANNER_IMAGE");
	long n = 0;
	char *buf;
	int nRet;

	(void)hWnd;
	if (strSource == NULL || *strSource == '\0')
		return 0;
	buf = ReadWholeFile(strSource, &n);
	if (buf == NULL)
		return 0;
	nRet = WriteWholeFile(strOutFile, buf, n) ? 1 : 0;
	free(buf);
	return nRet;
}

/* The one stand-in scanner is always selected; the caller ignores the result. */
int SelectScanner(void)
{
	return 1;
}
