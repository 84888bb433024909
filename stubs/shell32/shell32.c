/*
 * Stand-in for shell32.dll, which is not here: only ExtractIconEx, the one member the program
 * calls. It reads icons from .ico files (one icon each) and from PE files (.dll, .exe, .icl; one
 * icon per RT_GROUP_ICON, in resource order) and hands each image out as a libgdiplus GpBitmap*,
 * the handle that Icon.FromHandle takes under Mono. Built by src/SysIconApp.csproj and copied
 * beside the exe as libshell32.so.
 */
#include <stdint.h>
#include <stdio.h>
#include <stdlib.h>
#include <string.h>
#include <unistd.h>

typedef struct { uint32_t version; void *callback; int suppress_thread; int suppress_codecs; } StartupInput;
extern int GdiplusStartup(uintptr_t *token, const StartupInput *input, void *output);
extern int GdipCreateBitmapFromScan0(int width, int height, int stride, int format, unsigned char *scan0, void **bitmap);
extern int GdipBitmapSetPixel(void *bitmap, int x, int y, uint32_t argb);
extern int GdipLoadImageFromFile(const uint16_t *file, void **image);

#define PIXEL_FORMAT_32BPP_ARGB 0x26200A
#define RT_ICON 3
#define RT_GROUP_ICON 14
#define SUBDIRECTORY 0x80000000u

typedef struct { const unsigned char *data; size_t size; } Buffer;
typedef struct { int width, bits; const unsigned char *data; size_t size; } Image;
typedef struct { Buffer file; const unsigned char *sections; unsigned section_count; size_t root; } Pe;

static const unsigned char *at(const Buffer *b, size_t offset, size_t length)
{
	return (offset <= b->size && length <= b->size - offset) ? b->data + offset : NULL;
}

static unsigned u16(const unsigned char *p) { return p[0] | p[1] << 8; }
static uint32_t u32(const unsigned char *p) { return p[0] | p[1] << 8 | p[2] << 16 | (uint32_t)p[3] << 24; }

/* Keeps the image whose width is nearest to size, the deeper one of two alike. */
static void choose(Image *best, Image image, int size)
{
	if (!image.data)
		return;
	if (!best->data || abs(image.width - size) < abs(best->width - size)
		|| (image.width == best->width && image.bits > best->bits))
		*best = image;
}

static int ico_icons(const Buffer *b, int index, Image *large, Image *small)
{
	const unsigned char *dir = at(b, 0, 6);
	if (!dir || u16(dir) != 0 || u16(dir + 2) != 1 || !u16(dir + 4))
		return 0;
	for (unsigned i = 0; index == 0 && i < u16(dir + 4); i++) {
		const unsigned char *e = at(b, 6 + 16 * i, 16);
		if (!e)
			break;
		Image image = { e[0] ? e[0] : 256, u16(e + 6), at(b, u32(e + 12), u32(e + 8)), u32(e + 8) };
		choose(large, image, 32);
		choose(small, image, 16);
	}
	return 1;
}

static size_t rva_to_offset(const Pe *pe, uint32_t rva)
{
	for (unsigned i = 0; i < pe->section_count; i++) {
		const unsigned char *s = pe->sections + 40 * i;
		if (rva >= u32(s + 12) && rva - u32(s + 12) < u32(s + 16))
			return u32(s + 20) + (rva - u32(s + 12));
	}
	return SIZE_MAX;
}

static int open_pe(Pe *pe)
{
	const unsigned char *dos = at(&pe->file, 0, 64);
	if (!dos || dos[0] != 'M' || dos[1] != 'Z')
		return 0;
	size_t nt = u32(dos + 60);
	const unsigned char *coff = at(&pe->file, nt, 24);
	if (!coff || memcmp(coff, "PE\0\0", 4))
		return 0;
	unsigned optional_size = u16(coff + 20);
	const unsigned char *optional = at(&pe->file, nt + 24, optional_size);
	size_t dirs = (optional && optional_size >= 2 && u16(optional) == 0x20b) ? 112 : 96;
	if (!optional || optional_size < dirs + 24 || u32(optional + dirs - 4) < 3)
		return 0;
	pe->section_count = u16(coff + 6);
	pe->sections = at(&pe->file, nt + 24 + optional_size, 40 * pe->section_count);
	if (!pe->sections)
		return 0;
	pe->root = rva_to_offset(pe, u32(optional + dirs + 16));
	return at(&pe->file, pe->root, 16) != NULL;
}

/* Entry i of the resource directory at dir, an offset from the resource root. */
static const unsigned char *res_entry(const Pe *pe, uint32_t dir, unsigned i)
{
	const unsigned char *d = at(&pe->file, pe->root + dir, 16);
	if (!d || i >= u16(d + 12) + u16(d + 14))
		return NULL;
	return at(&pe->file, pe->root + dir + 16 + 8 * i, 8);
}

static const unsigned char *res_by_id(const Pe *pe, uint32_t dir, unsigned id)
{
	const unsigned char *e;
	for (unsigned i = 0; (e = res_entry(pe, dir, i)); i++)
		if (u32(e) == id)
			return e;
	return NULL;
}

/* The data below an entry, taking the first language. */
static const unsigned char *res_data(const Pe *pe, const unsigned char *e, size_t *size)
{
	for (int level = 0; e && (u32(e + 4) & SUBDIRECTORY) && level < 3; level++)
		e = res_entry(pe, u32(e + 4) & ~SUBDIRECTORY, 0);
	const unsigned char *data = (e && !(u32(e + 4) & SUBDIRECTORY)) ? at(&pe->file, pe->root + u32(e + 4), 16) : NULL;
	if (!data)
		return NULL;
	*size = u32(data + 4);
	return at(&pe->file, rva_to_offset(pe, u32(data)), *size);
}

static int pe_icons(const Buffer *b, int index, Image *large, Image *small)
{
	Pe pe = { *b, NULL, 0, 0 };
	if (!open_pe(&pe))
		return 0;
	const unsigned char *groups = res_by_id(&pe, 0, RT_GROUP_ICON);
	const unsigned char *icons = res_by_id(&pe, 0, RT_ICON);
	if (!groups || !(u32(groups + 4) & SUBDIRECTORY))
		return 0;
	uint32_t dir = u32(groups + 4) & ~SUBDIRECTORY;
	const unsigned char *d = at(b, pe.root + dir, 16);
	if (!d)
		return 0;
	int count = u16(d + 12) + u16(d + 14);
	size_t size = 0;
	const unsigned char *group = (index >= 0 && index < count) ? res_data(&pe, res_entry(&pe, dir, index), &size) : NULL;
	if (!group || size < 6 || !icons || !(u32(icons + 4) & SUBDIRECTORY))
		return count;
	for (unsigned i = 0; i < u16(group + 4) && 6 + 14 * (i + 1) <= size; i++) {
		const unsigned char *e = group + 6 + 14 * i;
		Image image = { e[0] ? e[0] : 256, u16(e + 6), NULL, 0 };
		image.data = res_data(&pe, res_by_id(&pe, u32(icons + 4) & ~SUBDIRECTORY, u16(e + 12)), &image.size);
		choose(large, image, 32);
		choose(small, image, 16);
	}
	return count;
}

/* A PNG image is loaded by libgdiplus itself, from a file of its own. */
static void *png_bitmap(const Image *image)
{
	char path[] = "/tmp/shell32-XXXXXX";
	uint16_t wide[sizeof path];
	void *bitmap = NULL;
	int fd = mkstemp(path);
	if (fd < 0)
		return NULL;
	if (write(fd, image->data, image->size) == (ssize_t)image->size) {
		for (size_t i = 0; i < sizeof path; i++)
			wide[i] = (unsigned char)path[i];
		if (GdipLoadImageFromFile(wide, &bitmap))
			bitmap = NULL;
	}
	close(fd);
	unlink(path);
	return bitmap;
}

/* Decodes an icon image (a DIB with its AND mask, or a PNG) into a new bitmap. */
static void *to_bitmap(const Image *image)
{
	const unsigned char *p = image->data;
	if (!p || image->size < 40)
		return NULL;
	if (!memcmp(p, "\x89PNG", 4))
		return png_bitmap(image);
	int width = (int32_t)u32(p + 4), height = (int32_t)u32(p + 8) / 2, bits = u16(p + 14);
	uint32_t colors = bits <= 8 ? (u32(p + 32) ? u32(p + 32) : 1u << bits) : 0;
	if (width <= 0 || height <= 0 || width > 1024 || height > 1024 || u32(p + 16) != 0
		|| (bits != 1 && bits != 4 && bits != 8 && bits != 24 && bits != 32) || colors > 256)
		return NULL;
	size_t palette = u32(p), pixels = palette + 4 * colors;
	size_t stride = ((size_t)width * bits + 31) / 32 * 4, mask_stride = ((size_t)width + 31) / 32 * 4;
	size_t mask = pixels + stride * height;
	if (palette > image->size || mask > image->size)
		return NULL;
	int has_mask = mask_stride * height <= image->size - mask, has_alpha = 0;
	for (size_t i = 3; bits == 32 && i < stride * height; i += 4)
		has_alpha |= p[pixels + i];

	void *bitmap = NULL;
	if (GdipCreateBitmapFromScan0(width, height, width * 4, PIXEL_FORMAT_32BPP_ARGB, NULL, &bitmap))
		return NULL;
	for (int y = 0; y < height; y++) {
		const unsigned char *row = p + pixels + stride * (height - 1 - y);
		const unsigned char *mask_row = p + mask + mask_stride * (height - 1 - y);
		for (int x = 0; x < width; x++) {
			const unsigned char *c;
			if (bits >= 24) {
				c = row + x * bits / 8;
			} else {
				unsigned i = (row[x * bits / 8] >> (8 - bits - x * bits % 8)) & ((1u << bits) - 1);
				c = p + palette + 4 * (i < colors ? i : 0);
			}
			uint32_t alpha = (bits == 32 && has_alpha) ? c[3] : 0xff;
			if (!has_alpha && has_mask && (mask_row[x / 8] >> (7 - x % 8) & 1))
				alpha = 0;
			GdipBitmapSetPixel(bitmap, x, y, alpha << 24 | (uint32_t)c[2] << 16 | c[1] << 8 | c[0]);
		}
	}
	return bitmap;
}

int ExtractIconEx(const char *file_name, int index, void **large, void **small, unsigned icon_count)
{
	static int gdiplus_started;
	if (!gdiplus_started) {
		uintptr_t token;
		StartupInput input = { 1, NULL, 0, 0 };
		GdiplusStartup(&token, &input, NULL);
		gdiplus_started = 1;
	}

	char *path = strdup(file_name ? file_name : "");
	for (char *c = path; *c; c++)
		if (*c == '\\')
			*c = '/';
	FILE *f = fopen(path, "rb");
	free(path);
	Buffer file = { NULL, 0 };
	unsigned char *data = NULL;
	if (f) {
		if (!fseek(f, 0, SEEK_END) && ftell(f) > 0 && (data = malloc(ftell(f)))) {
			file.size = ftell(f);
			rewind(f);
			file.size = fread(data, 1, file.size, f);
			file.data = data;
		}
		fclose(f);
	}

	Image none = { 0, 0, NULL, 0 };
	int count = ico_icons(&file, -1, &none, &none) + pe_icons(&file, -1, &none, &none);
	int extracted = 0;
	if (large || small) {
		for (unsigned i = 0; index >= 0 && i < icon_count && index + (int)i < count; i++) {
			Image big = none, little = none;
			ico_icons(&file, index + i, &big, &little);
			pe_icons(&file, index + i, &big, &little);
			if (large)
				large[i] = to_bitmap(&big);
			if (small)
				small[i] = to_bitmap(&little);
			extracted++;
		}
	}
	free(data);
	return (large || small) ? extracted : count;
}
