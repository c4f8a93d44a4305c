/*
 * Mend for the private fonts of Mono's libgdiplus 6.1 (Debian's, drawing text with Pango 1.50),
 * replacing two of the calls it makes; preloaded into Mono (LD_PRELOAD, see README).
 * - A PrivateFontCollection gets a Pango font map of its own, which reads its font list once,
 *   when the collection is made and still empty, and is not told of the fonts added after: every
 *   string in a private font is drawn as boxes. pango_font_map_create_context here has the map
 *   read its list again whenever its collection has gained fonts.
 * - Its Families come from FcFontList, in an order that hangs on the names of the temporary
 *   files the fonts are written to, so it changes from run to run. FcFontList here sorts the
 *   fonts of a private collection by family name, the order of Families under Windows.
 * Nothing else is changed; the library's own functions are looked up among those loaded.
 */
#define _GNU_SOURCE
#include <dlfcn.h>
#include <stdlib.h>
#include <string.h>

typedef struct { int nfont; int sfont; void **fonts; } FcFontSet;

static void *function(const char *library, const char *name)
{
    void *handle = dlopen(library, RTLD_LAZY | RTLD_NOLOAD);
    void *found = handle != 0 ? dlsym(handle, name) : 0;

    if (handle != 0)
    {
        dlclose(handle);
    }
    return found;
}

void *pango_font_map_create_context(void *map)
{
    void *(*create)(void *) = function("libpango-1.0.so.0", "pango_font_map_create_context");
    unsigned long (*fc_type)(void) = function("libpangoft2-1.0.so.0", "pango_fc_font_map_get_type");
    int (*is_a)(void *, unsigned long) = function("libgobject-2.0.so.0", "g_type_check_instance_is_a");

    if (fc_type != 0 && is_a != 0 && is_a(map, fc_type()))
    {
        void *(*get_config)(void *) = function("libpangoft2-1.0.so.0", "pango_fc_font_map_get_config");
        void (*config_changed)(void *) = function("libpangoft2-1.0.so.0", "pango_fc_font_map_config_changed");
        FcFontSet *(*get_fonts)(void *, int) = function("libfontconfig.so.1", "FcConfigGetFonts");
        void *(*get_data)(void *, const char *) = function("libgobject-2.0.so.0", "g_object_get_data");
        void (*set_data)(void *, const char *, void *) = function("libgobject-2.0.so.0", "g_object_set_data");
        void *config = get_config(map);
        /* Only a private collection's map has a config of its own; 1 is FcSetApplication. */
        FcFontSet *added = config != 0 ? get_fonts(config, 1) : 0;
        long count = added != 0 ? added->nfont : 0;

        if (count != (long)get_data(map, "gdipfonts-count"))
        {
            set_data(map, "gdipfonts-count", (void *)count);
            config_changed(map);
        }
    }
    return create(map);
}

static int by_family(const void *a, const void *b)
{
    int (*get_string)(void *, const char *, int, char **) = function("libfontconfig.so.1", "FcPatternGetString");
    char *family_a = "", *family_b = "";

    get_string(*(void **)a, "family", 0, &family_a);
    get_string(*(void **)b, "family", 0, &family_b);
    return strcmp(family_a, family_b);
}

FcFontSet *FcFontList(void *config, void *pattern, void *objects)
{
    FcFontSet *(*list)(void *, void *, void *) = function("libfontconfig.so.1", "FcFontList");
    FcFontSet *fonts = list(config, pattern, objects);

    /* libgdiplus lists its system fonts with no config, a private collection with its own. */
    if (config != 0 && fonts != 0)
    {
        qsort(fonts->fonts, fonts->nfont, sizeof(void *), by_family);
    }
    return fonts;
}
