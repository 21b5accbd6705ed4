/* Stands in for the Windows winspool.drv function SetDefaultPrinter, which Mono lacks on Linux
 * (caller: 047 WebBrowserPJItem, which makes the chosen printer the default for the HTML print
 * and restores the old one afterwards). The default printer is CUPS's: the printer is made the
 * user's default destination through libcups (cupsSetDests, the lpoptions file that Mono's
 * printing reads the default from). Windows semantics: an empty name picks a printer when none is
 * the default yet; an unknown name, or no CUPS, answers 0 (FALSE). libcups is loaded when called,
 * so the library needs no CUPS to load. */
#include <dlfcn.h>
#include <string.h>

typedef struct { char *name, *value; } cups_option_t;
typedef struct { char *name, *instance; int is_default; int num_options; cups_option_t *options; } cups_dest_t;

int SetDefaultPrinter(const char *name)
{
    void *cups = dlopen("libcups.so.2", RTLD_NOW);
    if (!cups)
        return 0;
    int (*get_dests)(cups_dest_t **) = (int (*)(cups_dest_t **))dlsym(cups, "cupsGetDests");
    void (*set_dests)(int, cups_dest_t *) = (void (*)(int, cups_dest_t *))dlsym(cups, "cupsSetDests");
    void (*free_dests)(int, cups_dest_t *) = (void (*)(int, cups_dest_t *))dlsym(cups, "cupsFreeDests");
    int ok = 0;
    if (get_dests && set_dests && free_dests) {
        cups_dest_t *dests = NULL;
        int n = get_dests(&dests), pick = -1;
        for (int i = 0; i < n; i++) {
            if (name && *name ? (!dests[i].instance && strcmp(dests[i].name, name) == 0) : dests[i].is_default) {
                pick = i;
                break;
            }
        }
        if (pick < 0 && !(name && *name) && n > 0)
            pick = 0;
        if (pick >= 0) {
            for (int i = 0; i < n; i++)
                dests[i].is_default = i == pick;
            set_dests(n, dests);
            ok = 1;
        }
        free_dests(n, dests);
    }
    dlclose(cups);
    return ok;
}
