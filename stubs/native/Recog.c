/*
 * Stand-in for Recog.dll, the product's native recogniser of ruled boxes in a form image.
 * Built as libRecog.so beside Alvelio.exe:  gcc -shared -fPIC -O2 -o libRecog.so Recog.c
 *
 * RecognizeRectangleOfImageFile reads an uncompressed BMP (24 or 32 bit, or 1/4/8 bit with a
 * palette), looks inside the given region for boxes ruled by dark lines and APPENDS one line
 * "left,top,right,bottom\r\n" per box to the result file, in image pixel coordinates with top-down
 * rows. left/top is the first pixel inside the box's lines and right/bottom is one past the last,
 * so right-left is the inner width (what ItiDocument.ParsingRectangleFile turns into a Rectangle).
 *
 * Method: pixels darker than 160 of 255 are dark (so anti-aliased lines stay closed). Dark pixels
 * on a horizontal or vertical run at least nMinLine long, and the dark pixels touching them, are
 * line pixels, so text inside a box that does not touch its lines is not a line. Each 4-connected
 * area of non-line pixels that does not reach the region's edge is enclosed by lines; it is a box
 * when its bounding box is at least 8 pixels each way and it fills most of it. Boxes tilted by up
 * to about 3 degrees are still found.
 */
#include <stdio.h>
#include <stdlib.h>
#include <string.h>

/* System.Drawing.Rectangle, passed by value. The caller puts the region's right and bottom edges
 * in Width and Height: a region at (10,20) sized 30x40 arrives as (10,20,40,60). */
typedef struct {
	int X;
	int Y;
	int Width;
	int Height;
} RECTANGLE;

#define MIN_BOX_SIZE	8
#define MIN_FILL_RATE	0.8

typedef struct {
	int nWidth;
	int nHeight;
	unsigned char *pGray;	/* nWidth * nHeight, top-down */
} GRAYIMAGE;

static unsigned int GetLE(const unsigned char *p, int nBytes)
{
	unsigned int v = 0;
	int i;
	for (i = nBytes - 1; i >= 0; i--)
		v = (v << 8) | p[i];
	return v;
}

/* Loads a BMP as 8-bit gray. Returns 0 on failure. */
static int LoadBmpGray(const char *path, GRAYIMAGE *pImg)
{
	FILE *fp;
	unsigned char *buf = NULL;
	long n;
	unsigned int nOffBits, nHdrSize, nBitCount, nCompression, nClrUsed;
	int nWidth, nHeight, bTopDown, x, y;
	size_t nStride;
	const unsigned char *pPalette;

	memset(pImg, 0, sizeof(*pImg));
	if (path == NULL || (fp = fopen(path, "rb")) == NULL)
		return 0;
	if (fseek(fp, 0, SEEK_END) == 0 && (n = ftell(fp)) > 54 && fseek(fp, 0, SEEK_SET) == 0) {
		buf = (unsigned char *)malloc(n);
		if (buf != NULL && (long)fread(buf, 1, n, fp) != n) {
			free(buf);
			buf = NULL;
		}
	}
	fclose(fp);
	if (buf == NULL)
		return 0;
	if (buf[0] != 'B' || buf[1] != 'M')
		goto fail;
	nOffBits = GetLE(buf + 10, 4);
	nHdrSize = GetLE(buf + 14, 4);
	if (nHdrSize < 40 || 14 + (long)nHdrSize > n)
		goto fail;
	nWidth = (int)GetLE(buf + 18, 4);
	nHeight = (int)GetLE(buf + 22, 4);
	nBitCount = GetLE(buf + 28, 2);
	nCompression = GetLE(buf + 30, 4);
	nClrUsed = GetLE(buf + 46, 4);
	bTopDown = nHeight < 0;
	if (bTopDown)
		nHeight = -nHeight;
	/* BI_RGB, or BI_BITFIELDS for 32 bit (taken as B,G,R,A bytes) */
	if (nWidth <= 0 || nHeight <= 0 ||
		!(nCompression == 0 || (nCompression == 3 && nBitCount == 32)))
		goto fail;
	if (nBitCount != 1 && nBitCount != 4 && nBitCount != 8 && nBitCount != 24 && nBitCount != 32)
		goto fail;
	nStride = (((size_t)nWidth * nBitCount + 31) / 32) * 4;
	if ((long)nOffBits + (long)(nStride * nHeight) > n)
		goto fail;
	pPalette = buf + 14 + nHdrSize;
	if (nBitCount <= 8) {
		if (nClrUsed == 0 || nClrUsed > (1u << nBitCount))
			nClrUsed = 1u << nBitCount;
		if (pPalette + nClrUsed * 4 > buf + n)
			goto fail;
	}
	pImg->pGray = (unsigned char *)malloc((size_t)nWidth * nHeight);
	if (pImg->pGray == NULL)
		goto fail;
	pImg->nWidth = nWidth;
	pImg->nHeight = nHeight;
	for (y = 0; y < nHeight; y++) {
		const unsigned char *pRow = buf + nOffBits + nStride * (bTopDown ? y : nHeight - 1 - y);
		unsigned char *pOut = pImg->pGray + (size_t)y * nWidth;
		for (x = 0; x < nWidth; x++) {
			const unsigned char *pBgr;
			unsigned int nIndex;
			switch (nBitCount) {
			case 24:
				pBgr = pRow + x * 3;
				break;
			case 32:
				pBgr = pRow + x * 4;
				break;
			default:
				if (nBitCount == 8)
					nIndex = pRow[x];
				else if (nBitCount == 4)
					nIndex = (pRow[x / 2] >> ((x & 1) ? 0 : 4)) & 0x0F;
				else
					nIndex = (pRow[x / 8] >> (7 - (x & 7))) & 1;
				if (nIndex >= nClrUsed)
					nIndex = 0;
				pBgr = pPalette + nIndex * 4;
				break;
			}
			pOut[x] = (unsigned char)((pBgr[0] * 114 + pBgr[1] * 587 + pBgr[2] * 299) / 1000);
		}
	}
	free(buf);
	return 1;
fail:
	free(buf);
	return 0;
}

/* Finds the boxes inside [nLeft,nRight) x [nTop,nBottom) and appends them to fpOut. Returns the
 * number written, or -1 when memory runs out. */
static int FindBoxes(const GRAYIMAGE *pImg, int nLeft, int nTop, int nRight, int nBottom, FILE *fpOut)
{
	int w = nRight - nLeft, h = nBottom - nTop;
	size_t nSize = (size_t)w * h, i;
	unsigned char *pDark, *pLine;
	int *pStack;
	int x, y, nCount = 0;
	/* Shorter runs are strokes of text; scaled to the image so scans at high resolution work. */
	int nMinLine = pImg->nWidth / 64 > 16 ? pImg->nWidth / 64 : 16;

	pDark = (unsigned char *)malloc(nSize);
	pLine = (unsigned char *)calloc(nSize, 1);	/* 0 free, 1 line, 2 visited */
	pStack = (int *)malloc(nSize * sizeof(int));
	if (pDark == NULL || pLine == NULL || pStack == NULL) {
		free(pDark);
		free(pLine);
		free(pStack);
		return -1;
	}
	for (y = 0; y < h; y++)
		for (x = 0; x < w; x++)
			pDark[(size_t)y * w + x] =
				pImg->pGray[(size_t)(nTop + y) * pImg->nWidth + nLeft + x] < 160;

	/* horizontal runs */
	for (y = 0; y < h; y++) {
		unsigned char *pRow = pDark + (size_t)y * w;
		for (x = 0; x < w;) {
			int xEnd = x;
			if (!pRow[x]) { x++; continue; }
			while (xEnd < w && pRow[xEnd])
				xEnd++;
			if (xEnd - x >= nMinLine)
				memset(pLine + (size_t)y * w + x, 1, xEnd - x);
			x = xEnd;
		}
	}
	/* vertical runs */
	for (x = 0; x < w; x++) {
		for (y = 0; y < h;) {
			int yEnd = y, k;
			if (!pDark[(size_t)y * w + x]) { y++; continue; }
			while (yEnd < h && pDark[(size_t)yEnd * w + x])
				yEnd++;
			if (yEnd - y >= nMinLine)
				for (k = y; k < yEnd; k++)
					pLine[(size_t)k * w + x] = 1;
			y = yEnd;
		}
	}

	/* Dark pixels 8-connected to a line are line too: this closes the corners and steps of a
	 * slightly rotated box, where the runs are short. */
	{
		int nTopSp = 0;
		for (i = 0; i < nSize; i++)
			if (pLine[i])
				pStack[nTopSp++] = (int)i;
		while (nTopSp > 0) {
			int p = pStack[--nTopSp];
			int px = p % w, py = p / w, dx, dy;
			for (dy = -1; dy <= 1; dy++)
				for (dx = -1; dx <= 1; dx++) {
					int q = p + dy * w + dx;
					if (px + dx < 0 || px + dx >= w || py + dy < 0 || py + dy >= h)
						continue;
					if (pDark[q] && !pLine[q]) {
						pLine[q] = 1;
						pStack[nTopSp++] = q;
					}
				}
		}
	}

	/* 4-connected areas of non-line pixels, in reading order of their first pixel */
	for (i = 0; i < nSize; i++) {
		int nTopSp = 0, bEdge = 0;
		int x0, y0, x1, y1;
		size_t nArea = 0;
		if (pLine[i] != 0)
			continue;
		x0 = x1 = (int)(i % w);
		y0 = y1 = (int)(i / w);
		pLine[i] = 2;
		pStack[nTopSp++] = (int)i;
		while (nTopSp > 0) {
			int p = pStack[--nTopSp];
			int px = p % w, py = p / w;
			nArea++;
			if (px < x0) x0 = px;
			if (px > x1) x1 = px;
			if (py < y0) y0 = py;
			if (py > y1) y1 = py;
			if (px == 0 || py == 0 || px == w - 1 || py == h - 1)
				bEdge = 1;
			if (px > 0 && pLine[p - 1] == 0) { pLine[p - 1] = 2; pStack[nTopSp++] = p - 1; }
			if (px < w - 1 && pLine[p + 1] == 0) { pLine[p + 1] = 2; pStack[nTopSp++] = p + 1; }
			if (py > 0 && pLine[p - w] == 0) { pLine[p - w] = 2; pStack[nTopSp++] = p - w; }
			if (py < h - 1 && pLine[p + w] == 0) { pLine[p + w] = 2; pStack[nTopSp++] = p + w; }
		}
		if (bEdge)
			continue;
		if (x1 - x0 + 1 < MIN_BOX_SIZE || y1 - y0 + 1 < MIN_BOX_SIZE)
			continue;
		if ((double)nArea < MIN_FILL_RATE * (double)(x1 - x0 + 1) * (double)(y1 - y0 + 1))
			continue;
		fprintf(fpOut, "%d,%d,%d,%d\r\n", nLeft + x0, nTop + y0, nLeft + x1 + 1, nTop + y1 + 1);
		nCount++;
	}
	free(pDark);
	free(pLine);
	free(pStack);
	return nCount;
}

/*
 * strImageFileName: BMP to search. rt: result file, lines are appended. ptrRegion: region in
 * image pixels as (left, top, right, bottom) in (X, Y, Width, Height); it is clipped to the image.
 * Returns the number of boxes appended (the caller indexes the parsed list by it), 0 when none
 * were found or the image cannot be read.
 */
int RecognizeRectangleOfImageFile(const char *strImageFileName, const char *rt, RECTANGLE ptrRegion)
{
	GRAYIMAGE img;
	FILE *fpOut;
	int nLeft, nTop, nRight, nBottom, nCount;

	if (!LoadBmpGray(strImageFileName, &img))
		return 0;
	nLeft = ptrRegion.X < 0 ? 0 : ptrRegion.X;
	nTop = ptrRegion.Y < 0 ? 0 : ptrRegion.Y;
	nRight = ptrRegion.Width > img.nWidth ? img.nWidth : ptrRegion.Width;
	nBottom = ptrRegion.Height > img.nHeight ? img.nHeight : ptrRegion.Height;
	if (nRight - nLeft < MIN_BOX_SIZE + 2 || nBottom - nTop < MIN_BOX_SIZE + 2 || rt == NULL ||
		(fpOut = fopen(rt, "ab")) == NULL) {
		free(img.pGray);
		return 0;
	}
	nCount = FindBoxes(&img, nLeft, nTop, nRight, nBottom, fpOut);
	fclose(fpOut);
	free(img.pGray);
	return nCount < 0 ? 0 : nCount;
}
