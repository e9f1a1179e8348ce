/* Stand-in for the hosting web page (a host that is not rebuilt): the three page functions that
   DataChunckTransfer imports from "__Internal", each forwarded to the managed page stand-in
   (WebPage.cs) that registered its handler. Built into lib__Internal.so beside the program. */
typedef void (*page_handler)(const char *function, const char *argument);

static page_handler handler;

void register_page_handler(page_handler h) { handler = h; }

static void forward(const char *function, const char *argument) {
    if (handler)
        handler(function, argument);
}

void load_pano_resource_image(const char *relativeImagePath) { forward("load_pano_resource_image", relativeImagePath); }

void load_pano_Krpano(const char *relativeKrpanoXmlPath) { forward("load_pano_Krpano", relativeKrpanoXmlPath); }

void load_Classic_Js_Compiled_Pano_Background(const char *relativeFacePaths) { forward("load_Classic_Js_Compiled_Pano_Background", relativeFacePaths); }
