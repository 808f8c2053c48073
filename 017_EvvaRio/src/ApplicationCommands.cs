/*
 * Creates one Elegant.Ui Command object per user action and keeps each in a public field, so code
 * holding the same ApplicationCommands instance reaches the same Command object for an action
 * through its field. The constructor builds every command in a single pass, passing each a string
 * identifier that mostly repeats the field name with an ID_ or IDC_ prefix. Nothing is created
 * lazily: the fields stay null until the constructor has run, and each new ApplicationCommands
 * instance gets its own separate set of Command objects.
 */
using Elegant.Ui;


/// <summary>
/// Holds no logic beyond construction. The fields are public and not readonly, so any code with the
/// instance can replace a Command, and later readers of that field then see the replacement instead
/// of the object built in the constructor.
/// </summary>
public class ApplicationCommands
{
    /// <summary>
    /// In the constructor the first six of these take an ID_ prefix, while APP_MINIMIZE through
    /// WIN_RESTORE pass their field name unchanged as the identifier string.
    /// </summary>
    public Command FILE_NEW;
    public Command FILE_OPEN;
    public Command FILE_SAVE;
    public Command FILE_PRINT;
    public Command FILE_OPEN_FROM_ARCHIVE;
    public Command APP_EXIT;
    public Command APP_MINIMIZE;
    public Command APP_RESTORE;
    public Command WIN_CLOSE;
    public Command WIN_MINIMIZE;
    public Command WIN_RESTORE;

    /// <summary>
    /// Each of these three is identified by ID_ followed by the field name.
    /// </summary>
    public Command EMBROIDERY_SEQUIN;
    public Command EMBROIDERY_AUTOTEXT;
    public Command EMBROIDERY_LASERLETTERING;

    /// <summary>
    /// Drawing commands, all identified by ID_ plus the field name; each is a distinct object even
    /// where actions look related, such as DRAW_OUTLINE and DRAW_POLYGON.
    /// </summary>
    public Command DRAW_CURVE;
    public Command DRAW_ELLIPSE;
    public Command DRAW_RECTANGLE;
    public Command DRAW_POLYGON;
    public Command DRAW_OUTLINE;
    public Command DRAW_TEXT;

    /// <summary>
    /// The prefix is not uniform inside this group: SELECTORWORKTOOL is built with IDC_, the two
    /// SELECTOR_ fields with ID_, so the prefix cannot be inferred from a field's neighbours.
    /// </summary>
    public Command SELECTORWORKTOOL;
    public Command SELECTOR_EXTENDED;
    public Command SELECTOR_STITCHES;

    /// <summary>
    /// Three zoom-box commands plus VIEW_SHOWALL, all given ID_ identifiers; VIEW_ZOOMBOX is its
    /// own object, separate from the IN and OUT variants.
    /// </summary>
    public Command VIEW_ZOOMBOXIN;
    public Command VIEW_ZOOMBOXOUT;
    public Command VIEW_ZOOMBOX;
    public Command VIEW_SHOWALL;

    /// <summary>
    /// All six of these, and SET_ACTIVE_SHAPE below, are identified by IDC_ plus the field name
    /// rather than ID_.
    /// </summary>
    public Command DIFFERENCESHAPETOOL;
    public Command CONTOURSHAPETOOL;
    public Command INTERSECTIONSHAPETOOL;
    public Command SHAPE_PARALLEL;
    public Command SHAPE_DUPLICATE;
    public Command CONTOUREXTSHAPETOOL;

    public Command SET_ACTIVE_SHAPE;

    /// <summary>
    /// View commands identified with ID_ plus the field name; each has its own Command object, so
    /// changing one field does not affect any other.
    /// </summary>
    public Command VIEW_IMAGES;
    public Command VIEW_GRID;
    public Command VIEW_EXTSHAPES;
    public Command VIEW_SNAP;
    public Command VIEW_RULERS;
    public Command VIEW_AUTOMATICPAN;
    public Command VIEW_FRAME;
    public Command VIEW_PAILLETTES;
    public Command VIEW_SHOWASREAL;
    public Command VIEW_CONNECTIONS;
    public Command VIEW_STITCHES;
    public Command VIEW_EMBROIDERY;
    public Command VIEW_SHAPES;
    public Command VIEW_FUNCTION;
    public Command VIEW_REDRAW;

    /// <summary>
    /// Every FUNCTION_ field gets an IDC_ identifier. FUNCTION_SEQUINDROP and FUNCTION_SEQUINDROP2
    /// receive different strings and different objects, as do the START and END pairs.
    /// </summary>
    public Command FUNCTION_STOP;
    public Command FUNCTION_TRIM;
    public Command FUNCTION_FRAMEOUT;
    public Command FUNCTION_FRAMEOUT_CUTBRIDGE;
    public Command FUNCTION_CHENILLEEND;
    public Command FUNCTION_CHENILLESTART;
    public Command FUNCTION_SEQUINSTART;
    public Command FUNCTION_SEQUINEND;
    public Command FUNCTION_HIGHSPEED;
    public Command FUNCTION_LOWSPEED;
    public Command FUNCTION_SEQUINDROP;
    public Command FUNCTION_SEQUINDROP2;

    /// <summary>
    /// VIEW_GRID_OR is a separate Command from VIEW_GRID above, with its own identifier.
    /// </summary>
    public Command VIEW_GRID_OR;
    public Command VIEW_MEASURE;

    /// <summary>
    /// The only field built with the IDS_ prefix.
    /// </summary>
    public Command DEACTIVATE;

    public Command EMBROIDERY_REVERSE;
    public Command EMBROIDERY_ACTIVEALL;
    public Command EMBROIDERY_FIND;
    public Command SELECTOR_3D;

    public Command SETCURRENTSYSTEM;

    /// <summary>
    /// Standard edit commands, each identified by ID_ plus the field name.
    /// </summary>
    public Command EDIT_CUT;
    public Command EDIT_COPY;
    public Command EDIT_PASTE;
    public Command EDIT_UNDO;
    public Command EDIT_REDO;
    public Command EDIT_SELECTALL;

    /// <summary>
    /// Insert commands, all ID_ identifiers; the two metafile fields differ only in their WMF or
    /// EMF suffix and are separate objects.
    /// </summary>
    public Command EDIT_INSERT_AUTODESK;
    public Command EDIT_INSERT_IMAGE;
    public Command EDIT_INSERT_EMBROIDERY;
    public Command EDIT_INSERT_IMAGEFROMSCANNER;
    public Command EDIT_INSERT_METAFILE_WMF;
    public Command EDIT_INSERT_HPGL;
    public Command EDIT_INSERT_METAFILE_EMF;

    public Command EDIT_INSERT_FRAME;
    public Command EDIT_INSERT_MACHINEFRAMES;

    /// <summary>
    /// Parameter copy and paste are separate Command objects from EDIT_COPY and EDIT_PASTE, with
    /// their own identifiers.
    /// </summary>
    public Command EDIT_PARAM_COPY;
    public Command EDIT_PARAM_PASTE;

    /// <summary>
    /// Export and import commands, all identified with ID_ plus the field name.
    /// </summary>
    public Command FILE_EXPORT_EMBMACHINE;
    public Command FILE_EXPORT_FILE;
    public Command FILE_EXPORT_FLOPPYDISK;
    public Command FILE_EXPORT_HAPPYLINK;
    public Command FILE_EXPORT_TAPEPUNCHER;

    public Command FILE_IMPORT_FLOPPYDISK;
    public Command FILE_IMPORT_TAPEREADER;

    /// <summary>
    /// FILE_EXPORT_SHAPES and FILE_EXPORT_ALL_SHAPES are distinct objects with distinct
    /// identifiers.
    /// </summary>
    public Command FILE_EXPORT_SHAPES;
    public Command FILE_EXPORT_ALL_SHAPES;

    public Command QUASAVIA;

    /// <summary>
    /// FOCUS and FOCUS_APP are separate commands with separate identifiers.
    /// </summary>
    public Command FOCUS;
    public Command FOCUS_APP;

    public Command DEVICES_CONTROLPANEL;

    public Command TOOLS_CONFIGURATION;

    public Command EMBROIDERY_PROPERTIES;
    public Command EMBROIDERY_SAVEPARAMETERS;
    public Command PARAMETERS_INTERNAL_AREA;

    public Command EMBROIDERY_REFERENCEPOINTS;
    public Command EMBROIDERY_CLEANSHORTSTITCHES;
    public Command EMBROIDERY_STITCHOUTLINE;

    public Command WINDOW_TREEVIEW;
    public Command WINDOW_STITCHESVIEW;
    public Command WINDOW_AERIALVIEW;

    public Command APP_ABOUT;
    /// <summary>
    /// AESREG is the only field built with the IDR_ prefix.
    /// </summary>
    public Command AESREG;

    /// <summary>
    /// Every field from here to the end of the list is identified by ID_ plus its field name.
    /// </summary>
    public Command HELP_RELEASENOTES;
    public Command REMOTE_SUPPORT;
    public Command FILE_CLOSE;
    public Command FILE_SAVE_AS;
    public Command OPEN_BACKUP_FILE;
    public Command PASTE_WITH_OFFSET;
    public Command WINDOW_NEW;
    public Command WINDOW_CASCADE;
    public Command WINDOW_TILE_HORZ;
    public Command WINDOW_TILE_VERT;
    public Command XEN_ARRANGE_WINDOWS;
    public Command HELP_MANUAL;
    public Command NEEDLE_NEW_REARRANGE;
    public Command MACHINE_NEEDLES_TO_STOP;
    public Command MACHINE_STOP_TO_NEEDLES;


    /// <summary>
    /// Assigns every field declared above, in roughly declaration order. Each assignment calls new
    /// Command, so two ApplicationCommands instances never share a Command object, and a field
    /// declared above without a matching line here would stay null.
    /// </summary>
    public ApplicationCommands()
    {       
        FILE_NEW = new Command( "ID_FILE_NEW" );   
        FILE_OPEN = new Command( "ID_FILE_OPEN" );   
        FILE_SAVE = new Command( "ID_FILE_SAVE" );  
        FILE_PRINT = new Command( "ID_FILE_PRINT" ); 
        FILE_OPEN_FROM_ARCHIVE = new Command( "ID_FILE_OPEN_FROM_ARCHIVE" );
        APP_EXIT = new Command( "ID_APP_EXIT" );  
        // These five identifiers carry no prefix, unlike the ID_ strings around them; code that
        // matches commands by identifier has to use them exactly as written.
        APP_MINIMIZE = new Command( "APP_MINIMIZE" );
        APP_RESTORE = new Command( "APP_RESTORE" );
        WIN_CLOSE = new Command( "WIN_CLOSE" );
        WIN_MINIMIZE = new Command( "WIN_MINIMIZE" );
        WIN_RESTORE = new Command( "WIN_RESTORE" );

        EMBROIDERY_SEQUIN = new Command( "ID_EMBROIDERY_SEQUIN" );     
        EMBROIDERY_AUTOTEXT = new Command( "ID_EMBROIDERY_AUTOTEXT" ); 
        EMBROIDERY_LASERLETTERING = new Command( "ID_EMBROIDERY_LASERLETTERING" ); 

        DRAW_CURVE = new Command( "ID_DRAW_CURVE" );
        DRAW_ELLIPSE = new Command( "ID_DRAW_ELLIPSE" );
        DRAW_RECTANGLE = new Command( "ID_DRAW_RECTANGLE" );
        DRAW_POLYGON = new Command( "ID_DRAW_POLYGON" );
        DRAW_OUTLINE = new Command( "ID_DRAW_OUTLINE" );
        DRAW_TEXT = new Command( "ID_DRAW_TEXT" );
        // IDC_ here, while the two selector commands after it use ID_.
        SELECTORWORKTOOL = new Command( "IDC_SELECTORWORKTOOL" ); 
        SELECTOR_EXTENDED = new Command( "ID_SELECTOR_EXTENDED" );      
        SELECTOR_STITCHES = new Command( "ID_SELECTOR_STITCHES" );      
        VIEW_ZOOMBOXIN = new Command( "ID_VIEW_ZOOMBOXIN" ); 
        VIEW_ZOOMBOXOUT = new Command( "ID_VIEW_ZOOMBOXOUT" );
        VIEW_ZOOMBOX = new Command( "ID_VIEW_ZOOMBOX" );
        VIEW_SHOWALL = new Command( "ID_VIEW_SHOWALL" ); 
        // These identifiers all use IDC_, as does SET_ACTIVE_SHAPE after them.
        DIFFERENCESHAPETOOL = new Command( "IDC_DIFFERENCESHAPETOOL" );      
        CONTOURSHAPETOOL = new Command( "IDC_CONTOURSHAPETOOL" );      
        INTERSECTIONSHAPETOOL = new Command( "IDC_INTERSECTIONSHAPETOOL" );      
        SHAPE_PARALLEL = new Command( "IDC_SHAPE_PARALLEL" );      
        SHAPE_DUPLICATE = new Command( "IDC_SHAPE_DUPLICATE" );      
        CONTOUREXTSHAPETOOL = new Command( "IDC_CONTOUREXTSHAPETOOL" );      
        SET_ACTIVE_SHAPE = new Command( "IDC_SET_ACTIVE_SHAPE" );      
        VIEW_IMAGES = new Command( "ID_VIEW_IMAGES" ); 
        VIEW_GRID = new Command( "ID_VIEW_GRID" ); 
        VIEW_EXTSHAPES = new Command( "ID_VIEW_EXTSHAPES" ); 
        VIEW_SNAP = new Command( "ID_VIEW_SNAP" ); 
        VIEW_RULERS = new Command( "ID_VIEW_RULERS" ); 
        VIEW_AUTOMATICPAN = new Command( "ID_VIEW_AUTOMATICPAN" ); 
        VIEW_FRAME = new Command( "ID_VIEW_FRAME" ); 
        VIEW_PAILLETTES = new Command( "ID_VIEW_PAILLETTES" ); 
        VIEW_SHOWASREAL = new Command( "ID_VIEW_SHOWASREAL" ); 
        VIEW_CONNECTIONS = new Command( "ID_VIEW_CONNECTIONS" ); 
        VIEW_STITCHES = new Command( "ID_VIEW_STITCHES" ); 
        VIEW_EMBROIDERY = new Command( "ID_VIEW_EMBROIDERY" ); 
        VIEW_SHAPES = new Command( "ID_VIEW_SHAPES" ); 
        VIEW_FUNCTION = new Command( "ID_VIEW_FUNCTION" );
        VIEW_REDRAW = new Command( "ID_VIEW_REDRAW" ); 
        // The whole FUNCTION_ block uses IDC_ identifiers.
        FUNCTION_STOP = new Command( "IDC_FUNCTION_STOP" );
        FUNCTION_TRIM = new Command( "IDC_FUNCTION_TRIM" );
        FUNCTION_FRAMEOUT = new Command( "IDC_FUNCTION_FRAMEOUT" );
        FUNCTION_FRAMEOUT_CUTBRIDGE = new Command( "IDC_FUNCTION_FRAMEOUT_CUTBRIDGE" );
        FUNCTION_CHENILLEEND = new Command( "IDC_FUNCTION_CHENILLEEND" );
        FUNCTION_CHENILLESTART = new Command( "IDC_FUNCTION_CHENILLESTART" );
        FUNCTION_SEQUINSTART = new Command( "IDC_FUNCTION_SEQUINSTART" );
        FUNCTION_SEQUINEND = new Command( "IDC_FUNCTION_SEQUINEND" );
        FUNCTION_HIGHSPEED = new Command( "IDC_FUNCTION_HIGHSPEED" );
        FUNCTION_LOWSPEED = new Command( "IDC_FUNCTION_LOWSPEED" );
        FUNCTION_SEQUINDROP = new Command( "IDC_FUNCTION_SEQUINDROP" );
        FUNCTION_SEQUINDROP2 = new Command( "IDC_FUNCTION_SEQUINDROP2" );
        VIEW_GRID_OR = new Command( "ID_VIEW_GRID_OR" );       
        VIEW_MEASURE = new Command( "ID_VIEW_MEASURE" );      
        // IDS_ prefix, unlike every other identifier in this constructor.
        DEACTIVATE = new Command( "IDS_DEACTIVATE" );
        EMBROIDERY_REVERSE = new Command( "ID_EMBROIDERY_REVERSE" );
        EMBROIDERY_ACTIVEALL = new Command( "ID_EMBROIDERY_ACTIVEALL" );
        EMBROIDERY_FIND = new Command( "ID_EMBROIDERY_FIND" );
        SELECTOR_3D = new Command( "ID_SELECTOR_3D" );
        SETCURRENTSYSTEM = new Command( "ID_SETCURRENTSYSTEM" );
        EDIT_CUT = new Command( "ID_EDIT_CUT" );
        EDIT_COPY = new Command( "ID_EDIT_COPY" ); 
        EDIT_PASTE = new Command( "ID_EDIT_PASTE" );
        EDIT_UNDO = new Command( "ID_EDIT_UNDO" ); 
        EDIT_REDO = new Command( "ID_EDIT_REDO" ); 
        EDIT_SELECTALL = new Command( "ID_EDIT_SELECTALL" );
        EDIT_INSERT_AUTODESK = new Command( "ID_EDIT_INSERT_AUTODESK" );      
        EDIT_INSERT_IMAGE = new Command( "ID_EDIT_INSERT_IMAGE" );      
        EDIT_INSERT_EMBROIDERY = new Command( "ID_EDIT_INSERT_EMBROIDERY" );      
        EDIT_INSERT_IMAGEFROMSCANNER = new Command( "ID_EDIT_INSERT_IMAGEFROMSCANNER" );      
        EDIT_INSERT_METAFILE_WMF = new Command( "ID_EDIT_INSERT_METAFILE_WMF" );      
        EDIT_INSERT_HPGL = new Command( "ID_EDIT_INSERT_HPGL" );      
        EDIT_INSERT_METAFILE_EMF = new Command( "ID_EDIT_INSERT_METAFILE_EMF" );      
        EDIT_INSERT_FRAME = new Command( "ID_EDIT_INSERT_FRAME" );      
        EDIT_INSERT_MACHINEFRAMES = new Command( "ID_EDIT_INSERT_MACHINEFRAMES" );      
        EDIT_PARAM_COPY = new Command( "ID_EDIT_PARAM_COPY" ); 
        EDIT_PARAM_PASTE = new Command( "ID_EDIT_PARAM_PASTE" );      
        FILE_EXPORT_EMBMACHINE = new Command( "ID_FILE_EXPORT_EMBMACHINE" );      
        FILE_EXPORT_FILE = new Command( "ID_FILE_EXPORT_FILE" );      
        FILE_EXPORT_FLOPPYDISK = new Command( "ID_FILE_EXPORT_FLOPPYDISK" );      
        FILE_EXPORT_HAPPYLINK = new Command( "ID_FILE_EXPORT_HAPPYLINK" );      
        FILE_EXPORT_TAPEPUNCHER = new Command( "ID_FILE_EXPORT_TAPEPUNCHER" );      
        FILE_IMPORT_FLOPPYDISK = new Command( "ID_FILE_IMPORT_FLOPPYDISK" );      
        FILE_IMPORT_TAPEREADER = new Command( "ID_FILE_IMPORT_TAPEREADER" );      
        FILE_EXPORT_SHAPES = new Command( "ID_FILE_EXPORT_SHAPES" ); 
        FILE_EXPORT_ALL_SHAPES = new Command( "ID_FILE_EXPORT_ALL_SHAPES" );      
        QUASAVIA = new Command( "ID_QUASAVIA" ); 
        FOCUS = new Command( "ID_FOCUS" ); 
        FOCUS_APP = new Command( "ID_FOCUS_APP" );      
        DEVICES_CONTROLPANEL = new Command( "ID_DEVICES_CONTROLPANEL" );      
        TOOLS_CONFIGURATION = new Command( "ID_TOOLS_CONFIGURATION" );      
        EMBROIDERY_PROPERTIES = new Command( "ID_EMBROIDERY_PROPERTIES" );      
        EMBROIDERY_SAVEPARAMETERS = new Command( "ID_EMBROIDERY_SAVEPARAMETERS" );      
        PARAMETERS_INTERNAL_AREA = new Command( "ID_PARAMETERS_INTERNAL_AREA" );      
        EMBROIDERY_REFERENCEPOINTS = new Command( "ID_EMBROIDERY_REFERENCEPOINTS" );
        EMBROIDERY_CLEANSHORTSTITCHES = new Command( "ID_EMBROIDERY_CLEANSHORTSTITCHES" );
        EMBROIDERY_STITCHOUTLINE = new Command( "ID_EMBROIDERY_STITCHOUTLINE" );
        WINDOW_TREEVIEW = new Command( "ID_WINDOW_TREEVIEW" );      
        WINDOW_STITCHESVIEW = new Command( "ID_WINDOW_STITCHESVIEW" );      
        WINDOW_AERIALVIEW = new Command( "ID_WINDOW_AERIALVIEW" );      
        APP_ABOUT = new Command( "ID_APP_ABOUT" ); 
        // IDR_ prefix, unlike every other identifier in this constructor.
        AESREG = new Command( "IDR_AESREG" ); 
        HELP_RELEASENOTES = new Command( "ID_HELP_RELEASENOTES" ); 
        REMOTE_SUPPORT = new Command( "ID_REMOTE_SUPPORT" );      
        FILE_CLOSE = new Command( "ID_FILE_CLOSE" );
        FILE_SAVE_AS = new Command( "ID_FILE_SAVE_AS" );
        OPEN_BACKUP_FILE = new Command( "ID_OPEN_BACKUP_FILE" );
        PASTE_WITH_OFFSET = new Command( "ID_PASTE_WITH_OFFSET" );
        WINDOW_NEW = new Command( "ID_WINDOW_NEW" );
        WINDOW_CASCADE = new Command( "ID_WINDOW_CASCADE" );
        WINDOW_TILE_HORZ = new Command( "ID_WINDOW_TILE_HORZ" );
        WINDOW_TILE_VERT = new Command( "ID_WINDOW_TILE_VERT" );
        XEN_ARRANGE_WINDOWS = new Command( "ID_XEN_ARRANGE_WINDOWS" );
        HELP_MANUAL = new Command( "ID_HELP_MANUAL" );
        NEEDLE_NEW_REARRANGE = new Command( "ID_NEEDLE_NEW_REARRANGE" );
        MACHINE_NEEDLES_TO_STOP = new Command( "ID_MACHINE_NEEDLES_TO_STOP" );
        // Last assignment; after this line no field of the instance is null unless code elsewhere
        // sets one.
        MACHINE_STOP_TO_NEEDLES = new Command( "ID_MACHINE_STOP_TO_NEEDLES" );
    }
}
