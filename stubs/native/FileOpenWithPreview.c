/*
 * Stand-in for FileOpenWithPreview.dll, the product's native open-file dialog with an image
 * preview. Built as libFileOpenWithPreview.so beside Alvelio.exe:
 *   gcc -shared -fPIC -O2 -o libFileOpenWithPreview.so FileOpenWithPreview.c
 * It runs Debian's zenity (package zenity) for the dialog and, for a PDF, poppler-utils' pdftoppm.
 *
 * GetFileOpenNameWithPreview(strOutXML, strInputXML): the names are the caller's view.
 * strOutXML is the request that ItiPrpImage writes:
 *   <SampleTest><Filter>desc|*.a;*.b|desc|*.c|...</Filter><DefaultPath>folder</DefaultPath>
 *   <DPI>n</DPI></SampleTest>
 * strInputXML is the reply written here, read by ItiPrpImage in this order:
 *   <SampleTest><FilePath>chosen file</FilePath><ImagePath>file to decode</ImagePath>
 *   <Dpi>n</Dpi></SampleTest>
 * ImagePath is the chosen file itself, except for a PDF, whose first page is rendered at the
 * requested DPI into PdfPageImage.png beside the request file (the caller moves it and decodes
 * it); if that fails the PDF itself is given, and the caller reports the file as unusable.
 * Dpi is the requested DPI. Returns 0 when the dialog is cancelled, 1 when a file was chosen.
 */
#include <stdio.h>
#include <stdlib.h>
#include <string.h>
#include <strings.h>
#include <unistd.h>
#include <spawn.h>
#include <sys/wait.h>

extern char **environ;

#include "ReadWholeFile.h"

/* Text of <szName>...</szName> with XML entities decoded, "" for an empty or missing element.
 * The result is malloc'ed. */
static char *GetElementText(const char *pszXml, const char *szName)
{
	char szOpen[64], szClose[64];
	const char *p, *pEnd;
	char *pszOut, *q;

	snprintf(szOpen, sizeof(szOpen), "<%s>", szName);
	snprintf(szClose, sizeof(szClose), "</%s>", szName);
	p = strstr(pszXml, szOpen);
	pEnd = p != NULL ? strstr(p, szClose) : NULL;
	if (p == NULL || pEnd == NULL)
		return strdup("");
	p += strlen(szOpen);
	pszOut = q = (char *)malloc(pEnd - p + 1);
	if (pszOut == NULL)
		return NULL;
	while (p < pEnd) {
		if (*p != '&') { *q++ = *p++; continue; }
		if (strncmp(p, "&amp;", 5) == 0) { *q++ = '&'; p += 5; }
		else if (strncmp(p, "&lt;", 4) == 0) { *q++ = '<'; p += 4; }
		else if (strncmp(p, "&gt;", 4) == 0) { *q++ = '>'; p += 4; }
		else if (strncmp(p, "&quot;", 6) == 0) { *q++ = '"'; p += 6; }
		else if (strncmp(p, "&apos;", 6) == 0) { *q++ = '\''; p += 6; }
		else if (p[1] == '#') {
			/* numeric reference, written out as UTF-8 */
			char *pNum;
			unsigned long c = p[2] == 'x' ? strtoul(p + 3, &pNum, 16) : strtoul(p + 2, &pNum, 10);
			if (*pNum != ';') { *q++ = *p++; continue; }
			p = pNum + 1;
			if (c < 0x80) *q++ = (char)c;
			else if (c < 0x800) { *q++ = (char)(0xC0 | (c >> 6)); *q++ = (char)(0x80 | (c & 0x3F)); }
			else if (c < 0x10000) {
				*q++ = (char)(0xE0 | (c >> 12));
				*q++ = (char)(0x80 | ((c >> 6) & 0x3F));
				*q++ = (char)(0x80 | (c & 0x3F));
			}
			else {
				*q++ = (char)(0xF0 | (c >> 18));
				*q++ = (char)(0x80 | ((c >> 12) & 0x3F));
				*q++ = (char)(0x80 | ((c >> 6) & 0x3F));
				*q++ = (char)(0x80 | (c & 0x3F));
			}
		}
		else *q++ = *p++;
	}
	*q = '\0';
	return pszOut;
}

static void WriteEscaped(FILE *fp, const char *psz)
{
	for (; *psz; psz++) {
		switch (*psz) {
		case '&': fputs("&amp;", fp); break;
		case '<': fputs("&lt;", fp); break;
		case '>': fputs("&gt;", fp); break;
		default: fputc(*psz, fp); break;
		}
	}
}

/* Runs argv[0] from PATH with its standard output collected into a malloc'ed string (may be
 * NULL). Returns the exit status, or -1 when it could not be run. */
static int RunProgram(char *const argv[], char **ppszOutput)
{
	int fds[2], nStatus = 0;
	pid_t pid;
	posix_spawn_file_actions_t actions;
	char *pszOut = NULL;
	size_t nLen = 0, nCap = 0;
	ssize_t nRead;
	char buf[4096];

	if (ppszOutput != NULL)
		*ppszOutput = NULL;
	if (pipe(fds) != 0)
		return -1;
	posix_spawn_file_actions_init(&actions);
	posix_spawn_file_actions_adddup2(&actions, fds[1], STDOUT_FILENO);
	posix_spawn_file_actions_addclose(&actions, fds[0]);
	posix_spawn_file_actions_addclose(&actions, fds[1]);
	if (posix_spawnp(&pid, argv[0], &actions, NULL, argv, environ) != 0) {
		posix_spawn_file_actions_destroy(&actions);
		close(fds[0]);
		close(fds[1]);
		return -1;
	}
	posix_spawn_file_actions_destroy(&actions);
	close(fds[1]);
	while ((nRead = read(fds[0], buf, sizeof(buf))) > 0) {
		if (nLen + nRead + 1 > nCap) {
			char *pNew = (char *)realloc(pszOut, nCap = (nLen + nRead + 1) * 2);
			if (pNew == NULL)
				break;
			pszOut = pNew;
		}
		memcpy(pszOut + nLen, buf, nRead);
		nLen += nRead;
		pszOut[nLen] = '\0';
	}
	close(fds[0]);
	if (waitpid(pid, &nStatus, 0) != pid)
		nStatus = -1;
	else
		nStatus = WIFEXITED(nStatus) ? WEXITSTATUS(nStatus) : -1;
	if (ppszOutput != NULL)
		*ppszOutput = pszOut;
	else
		free(pszOut);
	return nStatus;
}

/* Adds one "--file-filter=desc | pat pat" argument per non-empty pair of the Windows filter
 * "desc|pat;pat|desc|pat|". Windows matches names without case, so each pattern is also given in
 * upper case. Adds up to nMaxArg - nArg; returns the number of arguments added. */
static int AddFilters(char *pszFilter, char **argv, int nArg, int nMaxArg)
{
	int nAdded = 0;
	char *pDesc = pszFilter;

	while (pDesc != NULL && *pDesc != '\0' && nArg + nAdded < nMaxArg) {
		char *pPat = strchr(pDesc, '|'), *pNext = NULL, *pszArg, *pTok, *pSave;
		size_t nSize;
		if (pPat == NULL)
			break;
		*pPat++ = '\0';
		pNext = strchr(pPat, '|');
		if (pNext != NULL)
			*pNext++ = '\0';
		nSize = strlen(pDesc) + strlen(pPat) * 2 + 32;
		if (*pDesc != '\0' && *pPat != '\0' && (pszArg = (char *)malloc(nSize)) != NULL) {
			snprintf(pszArg, nSize, "--file-filter=%s |", pDesc);
			for (pTok = strtok_r(pPat, ";", &pSave); pTok != NULL; pTok = strtok_r(NULL, ";", &pSave)) {
				char *pUpper = pszArg + strlen(pszArg) + 1 + strlen(pTok) + 1, *c;
				strcat(pszArg, " ");
				strcat(pszArg, pTok);
				strcat(pszArg, " ");
				strcat(pszArg, pTok);
				for (c = pUpper; *c; c++)
					if (*c >= 'a' && *c <= 'z')
						*c -= 'a' - 'A';
			}
			argv[nArg + nAdded++] = pszArg;
		}
		pDesc = pNext;
	}
	return nAdded;
}

int GetFileOpenNameWithPreview(const char *strOutXML, const char *strInputXML)
{
	long nXmlLen;
	char *pszXml, *pszFilter, *pszDefaultPath, *pszDpi, *pszChosen = NULL, *pszImage = NULL;
	char *pszFilename = NULL, *pszPng = NULL;
	char *argv[64];
	int nArg = 0, nFilters, nDpi, nStatus, nRet = 0, i;
	size_t nLen;
	FILE *fp;

	pszXml = ReadWholeFile(strOutXML, &nXmlLen);
	if (pszXml == NULL || strInputXML == NULL) {
		free(pszXml);
		return 0;
	}
	pszFilter = GetElementText(pszXml, "Filter");
	pszDefaultPath = GetElementText(pszXml, "DefaultPath");
	pszDpi = GetElementText(pszXml, "DPI");
	free(pszXml);
	if (pszFilter == NULL || pszDefaultPath == NULL || pszDpi == NULL)
		goto done;
	nDpi = atoi(pszDpi);
	if (nDpi <= 0)
		nDpi = 200;

	argv[nArg++] = "zenity";
	argv[nArg++] = "--file-selection";
	argv[nArg++] = "--title=開く";
	if (*pszDefaultPath != '\0') {
		/* a folder; a trailing '/' makes zenity open it rather than select it */
		char *c;
		nLen = strlen(pszDefaultPath);
		pszFilename = (char *)malloc(nLen + 16);
		if (pszFilename == NULL)
			goto done;
		sprintf(pszFilename, "--filename=%s", pszDefaultPath);
		for (c = pszFilename; *c; c++)
			if (*c == '\\')
				*c = '/';
		if (pszFilename[strlen(pszFilename) - 1] != '/')
			strcat(pszFilename, "/");
		argv[nArg++] = pszFilename;
	}
	nFilters = AddFilters(pszFilter, argv, nArg, 63);
	nArg += nFilters;
	argv[nArg] = NULL;
	nStatus = RunProgram(argv, &pszChosen);
	for (i = nArg - nFilters; i < nArg; i++)
		free(argv[i]);
	if (nStatus != 0 || pszChosen == NULL)
		goto done;
	nLen = strlen(pszChosen);
	while (nLen > 0 && (pszChosen[nLen - 1] == '\n' || pszChosen[nLen - 1] == '\r'))
		pszChosen[--nLen] = '\0';
	if (nLen == 0)
		goto done;

	pszImage = pszChosen;
	if (nLen > 4 && strcasecmp(pszChosen + nLen - 4, ".pdf") == 0) {
		/* first page at the requested DPI, beside the request file */
		const char *pSlash = strrchr(strOutXML, '/');
		size_t nDir = pSlash != NULL ? (size_t)(pSlash - strOutXML + 1) : 0;
		char szDpi[16];
		char *pszPrefix = (char *)malloc(nDir + 32);
		pszPng = (char *)malloc(nDir + 32);
		if (pszPrefix != NULL && pszPng != NULL) {
			char *pdfArgv[] = { "pdftoppm", "-f", "1", "-l", "1", "-r", szDpi, "-singlefile", "-png",
				pszChosen, pszPrefix, NULL };
			snprintf(szDpi, sizeof(szDpi), "%d", nDpi);
			sprintf(pszPrefix, "%.*sPdfPageImage", (int)nDir, strOutXML);
			sprintf(pszPng, "%s.png", pszPrefix);
			if (RunProgram(pdfArgv, NULL) == 0 && access(pszPng, R_OK) == 0)
				pszImage = pszPng;
		}
		free(pszPrefix);
	}

	fp = fopen(strInputXML, "wb");
	if (fp == NULL)
		goto done;
	fputs("<?xml version=\"1.0\" encoding=\"utf-8\"?>\r\n<SampleTest>\r\n   <FilePath>", fp);
	WriteEscaped(fp, pszChosen);
	fputs("</FilePath>\r\n   <ImagePath>", fp);
	WriteEscaped(fp, pszImage);
	fprintf(fp, "</ImagePath>\r\n   <Dpi>%d</Dpi>\r\n</SampleTest>\r\n", nDpi);
	if (fclose(fp) == 0)
		nRet = 1;
done:
	free(pszFilter);
	free(pszDefaultPath);
	free(pszDpi);
	free(pszFilename);
	free(pszChosen);
	free(pszPng);
	return nRet;
}
