/*
 * Stand-in for PageSetupDlg.dll, the product's native helper that enumerates the installed font
 * families (its TWAIN functions are declared but never called, so they are not provided).
 * Built as libPageSetupDlg.so beside Alvelio.exe:
 *   gcc -shared -fPIC -O2 -o libPageSetupDlg.so PageSetupDlg.c -lfontconfig
 * (needs the Debian package libfontconfig-dev to build).
 *
 * EnumeriateFontFamilies writes this machine's font families, as fontconfig knows them (the first
 * family name of each font, the name Mono's System.Drawing uses), to the given file in UTF-8 with
 * a byte order mark. Each family appears once with a Windows charset number: 128
 * (SHIFTJIS_CHARSET) when one of its fonts covers Japanese, else 0 (ANSI_CHARSET), as a CRLF-ended
 * "name,charset" line. Names holding ',' or ':' are left out.
 */
#include <stdio.h>
#include <stdlib.h>
#include <string.h>
#include <fontconfig/fontconfig.h>

typedef struct {
	char *pszName;
	int nCharset;
} FAMILYENTRY;

static int CompareFamily(const void *a, const void *b)
{
	return strcmp(((const FAMILYENTRY *)a)->pszName, ((const FAMILYENTRY *)b)->pszName);
}

/* Returns the number of families written, or 0 when fontconfig or the file fails. */
int EnumeriateFontFamilies(const char *szTargetPath)
{
	FcPattern *pPat;
	FcObjectSet *pSet;
	FcFontSet *pFonts;
	FAMILYENTRY *aEntry;
	FILE *fp;
	int i, n = 0, nUnique = 0;

	if (szTargetPath == NULL || !FcInit())
		return 0;
	pPat = FcPatternCreate();
	pSet = FcObjectSetBuild(FC_FAMILY, FC_LANG, (char *)0);
	pFonts = FcFontList(NULL, pPat, pSet);
	FcObjectSetDestroy(pSet);
	FcPatternDestroy(pPat);
	if (pFonts == NULL)
		return 0;

	aEntry = (FAMILYENTRY *)calloc(pFonts->nfont > 0 ? pFonts->nfont : 1, sizeof(FAMILYENTRY));
	if (aEntry == NULL) {
		FcFontSetDestroy(pFonts);
		return 0;
	}
	for (i = 0; i < pFonts->nfont; i++) {
		FcChar8 *pszFamily;
		FcLangSet *pLangs;
		if (FcPatternGetString(pFonts->fonts[i], FC_FAMILY, 0, &pszFamily) != FcResultMatch ||
			*pszFamily == '\0' || strpbrk((const char *)pszFamily, ",:\r\n") != NULL)
			continue;
		aEntry[n].pszName = (char *)pszFamily;
		aEntry[n].nCharset =
			FcPatternGetLangSet(pFonts->fonts[i], FC_LANG, 0, &pLangs) == FcResultMatch &&
			FcLangSetHasLang(pLangs, (const FcChar8 *)"ja") == FcLangEqual ? 128 : 0;
		n++;
	}
	/* one entry per name, 128 if any of its fonts covers Japanese */
	qsort(aEntry, n, sizeof(FAMILYENTRY), CompareFamily);
	for (i = 0; i < n; i++) {
		if (nUnique > 0 && strcmp(aEntry[nUnique - 1].pszName, aEntry[i].pszName) == 0) {
			if (aEntry[i].nCharset > aEntry[nUnique - 1].nCharset)
				aEntry[nUnique - 1].nCharset = aEntry[i].nCharset;
			continue;
		}
		aEntry[nUnique++] = aEntry[i];
	}

	fp = fopen(szTargetPath, "wb");
	if (fp == NULL) {
		nUnique = 0;
	}
	else {
		fputs("\xEF\xBB\xBF", fp);
		for (i = 0; i < nUnique; i++) {
			fprintf(fp, "%s,%d\r\n", aEntry[i].pszName, aEntry[i].nCharset);
		}
		if (fclose(fp) != 0)
			nUnique = 0;
	}
	free(aEntry);
	FcFontSetDestroy(pFonts);
	return nUnique;
}
