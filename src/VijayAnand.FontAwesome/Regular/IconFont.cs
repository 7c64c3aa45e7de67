/*
 * Maps readable names to the single-character strings that an icon font draws as glyphs, so UI
 * code can set a text property to a name such as IconFont.User instead of writing an escape by
 * hand. The type holds only public static readonly string fields and no methods, so it has no
 * state beyond these values and needs no call order. A value shows as an icon only when the
 * element displaying it uses a font with a glyph at that character. In an ordinary font, the ASCII
 * entries read as plain symbols and the escaped entries show whatever that font has at that code
 * point. Callers read the fields by name, so the order of the declarations carries no meaning.
 */
namespace FontAwesome.Regular;

/// <summary>
/// Declared static, so it cannot be instantiated or derived from, and with no static constructor
/// the runtime may run the field initializers at any point before the first field is read. Because
/// the fields are static readonly rather than const, callers read them at run time instead of
/// having the values copied into their own compiled code, so changing a value here reaches callers
/// without recompiling them; in exchange, these names cannot appear where a constant is required,
/// such as attribute arguments or switch case labels.
/// </summary>
public static class IconFont
{
    /// <summary>
    /// The entries from here through Letter_Z are plain ASCII characters; they look like icons only
    /// because the font places glyphs at those positions, so the same text in a normal font reads
    /// as ordinary punctuation, digits and letters.
    /// </summary>
    public static readonly string Exclamation = "!";
    public static readonly string Hashtag = "#";
    public static readonly string DollarSign = "$";
    public static readonly string Percent = "%";
    public static readonly string Asterisk = "*";
    public static readonly string Plus = "+";
    /// <summary>
    /// Digit names carry a Number_ prefix because a C# identifier cannot start with a digit; for
    /// example Number_0 holds the character 0.
    /// </summary>
    public static readonly string Number_0 = "0";
    public static readonly string Number_1 = "1";
    public static readonly string Number_2 = "2";
    public static readonly string Number_3 = "3";
    public static readonly string Number_4 = "4";
    public static readonly string Number_5 = "5";
    public static readonly string Number_6 = "6";
    public static readonly string Number_7 = "7";
    public static readonly string Number_8 = "8";
    public static readonly string Number_9 = "9";
    public static readonly string LessThan = "<";
    /// <summary>
    /// A field named Equals hides, for member lookup through IconFont, the static Equals(object,
    /// object) method inherited from object, so IconFont.Equals yields this string rather than a
    /// method group.
    /// </summary>
    public static readonly string Equals = "=";
    public static readonly string GreaterThan = ">";
    public static readonly string Question = "?";
    public static readonly string At = "@";
    /// <summary>
    /// Letter_A through Letter_Z hold uppercase characters; no lowercase letters have entries in
    /// this class.
    /// </summary>
    public static readonly string Letter_A = "A";
    public static readonly string Letter_B = "B";
    public static readonly string Letter_C = "C";
    public static readonly string Letter_D = "D";
    public static readonly string Letter_E = "E";
    public static readonly string Letter_F = "F";
    public static readonly string Letter_G = "G";
    public static readonly string Letter_H = "H";
    public static readonly string Letter_I = "I";
    public static readonly string Letter_J = "J";
    public static readonly string Letter_K = "K";
    public static readonly string Letter_L = "L";
    public static readonly string Letter_M = "M";
    public static readonly string Letter_N = "N";
    public static readonly string Letter_O = "O";
    public static readonly string Letter_P = "P";
    public static readonly string Letter_Q = "Q";
    public static readonly string Letter_R = "R";
    public static readonly string Letter_S = "S";
    public static readonly string Letter_T = "T";
    public static readonly string Letter_U = "U";
    public static readonly string Letter_V = "V";
    public static readonly string Letter_W = "W";
    public static readonly string Letter_X = "X";
    public static readonly string Letter_Y = "Y";
    public static readonly string Letter_Z = "Z";
    public static readonly string FolderClosed = "\uE185";
    public static readonly string Notdef = "\uE1FE";
    /// <summary>
    /// Some entries, such as this one, are assigned Unicode symbols written literally rather than
    /// escaped; unlike the private-use values, any other font that contains the same symbol can
    /// also draw them, so their look can change with the font applied to the text.
    /// </summary>
    public static readonly string Heart = "♥";
    public static readonly string Star = "⭐";
    public static readonly string User = "\uF007";
    public static readonly string Clock = "\uF017";
    public static readonly string RectangleList = "\uF022";
    public static readonly string Flag = "\uF024";
    public static readonly string Bookmark = "\uF02E";
    public static readonly string Image = "\uF03E";
    public static readonly string PenToSquare = "\uF044";
    public static readonly string CircleXmark = "\uF057";
    public static readonly string CircleCheck = "\uF058";
    public static readonly string CircleQuestion = "\uF059";
    public static readonly string Eye = "\uF06E";
    public static readonly string EyeSlash = "\uF070";
    public static readonly string CalendarDays = "\uF073";
    public static readonly string Comment = "\uF075";
    public static readonly string Folder = "\uF07B";
    public static readonly string FolderOpen = "\uF07C";
    public static readonly string ChartBar = "\uF080";
    public static readonly string Comments = "\uF086";
    public static readonly string StarHalf = "\uF089";
    public static readonly string Lemon = "\uF094";
    public static readonly string CreditCard = "\uF09D";
    public static readonly string HardDrive = "\uF0A0";
    public static readonly string HandPointRight = "\uF0A4";
    public static readonly string HandPointLeft = "\uF0A5";
    public static readonly string HandPointUp = "☝";
    public static readonly string HandPointDown = "\uF0A7";
    public static readonly string Copy = "\uF0C5";
    public static readonly string FloppyDisk = "\uF0C7";
    public static readonly string Square = "■";
    public static readonly string Envelope = "✉";
    public static readonly string Paste = "\uF0EA";
    public static readonly string Lightbulb = "\uF0EB";
    public static readonly string Bell = "\uF0A2";
    public static readonly string Hospital = "\uF0F8";
    public static readonly string SquarePlus = "\uF0FE";
    public static readonly string Circle = "●";
    public static readonly string FaceSmile = "\uF118";
    public static readonly string FaceFrown = "☹";
    public static readonly string FaceMeh = "\uF11A";
    public static readonly string Keyboard = "⌨";
    public static readonly string Calendar = "\uF133";
    public static readonly string CirclePlay = "\uF01D";
    public static readonly string SquareMinus = "\uF146";
    public static readonly string SquareCheck = "☑";
    public static readonly string ShareFromSquare = "\uF045";
    public static readonly string Compass = "\uF14E";
    public static readonly string SquareCaretDown = "\uF150";
    public static readonly string SquareCaretUp = "\uF151";
    public static readonly string SquareCaretRight = "\uF152";
    public static readonly string File = "\uF016";
    public static readonly string FileLines = "\uF0F6";
    public static readonly string ThumbsUp = "\uF087";
    public static readonly string ThumbsDown = "\uF088";
    public static readonly string Sun = "☀";
    public static readonly string Moon = "⏾";
    public static readonly string SquareCaretLeft = "\uF191";
    public static readonly string CircleDot = "\uF192";
    public static readonly string Building = "\uF0F7";
    public static readonly string FilePdf = "\uF1C1";
    public static readonly string FileWord = "\uF1C2";
    public static readonly string FileExcel = "\uF1C3";
    public static readonly string FilePowerpoint = "\uF1C4";
    public static readonly string FileImage = "\uF1C5";
    public static readonly string FileZipper = "\uF1C6";
    public static readonly string FileAudio = "\uF1C7";
    public static readonly string FileVideo = "\uF1C8";
    public static readonly string FileCode = "\uF1C9";
    public static readonly string LifeRing = "\uF1CD";
    public static readonly string PaperPlane = "\uF1D8";
    public static readonly string Futbol = "⚽";
    public static readonly string Newspaper = "\uF1EA";
    public static readonly string BellSlash = "\uF1F6";
    public static readonly string Copyright = "©";
    public static readonly string ClosedCaptioning = "\uF20A";
    public static readonly string ObjectGroup = "\uF247";
    public static readonly string ObjectUngroup = "\uF248";
    public static readonly string NoteSticky = "\uF249";
    public static readonly string Clone = "\uF24D";
    public static readonly string HourglassHalf = "\uF252";
    /// <summary>
    /// Hourglass is a literal symbol while HourglassHalf just above is a private-use escape, so the
    /// two reach the screen through different kinds of code point even though their names pair up.
    /// </summary>
    public static readonly string Hourglass = "⏳";
    public static readonly string HandBackFist = "\uF255";
    public static readonly string Hand = "✋";
    public static readonly string HandScissors = "\uF257";
    public static readonly string HandLizard = "\uF258";
    public static readonly string HandSpock = "\uF259";
    public static readonly string HandPointer = "\uF25A";
    public static readonly string HandPeace = "✌";
    public static readonly string Registered = "®";
    public static readonly string CalendarPlus = "\uF271";
    public static readonly string CalendarMinus = "\uF272";
    public static readonly string CalendarXmark = "\uF273";
    public static readonly string CalendarCheck = "\uF274";
    public static readonly string Map = "\uF278";
    public static readonly string Message = "\uF27A";
    public static readonly string CirclePause = "\uF28B";
    public static readonly string CircleStop = "\uF28D";
    public static readonly string FontAwesome = "\uF2B4";
    public static readonly string Handshake = "\uF2B5";
    public static readonly string EnvelopeOpen = "\uF2B6";
    public static readonly string AddressBook = "\uF2B9";
    public static readonly string AddressCard = "\uF2BB";
    public static readonly string CircleUser = "\uF2BD";
    public static readonly string IdBadge = "\uF2C1";
    public static readonly string IdCard = "\uF2C2";
    public static readonly string WindowMaximize = "\uF2D0";
    public static readonly string WindowMinimize = "\uF2D1";
    public static readonly string WindowRestore = "\uF2D2";
    public static readonly string Snowflake = "❄";
    public static readonly string TrashCan = "\uF014";
    public static readonly string Images = "\uF302";
    public static readonly string Clipboard = "\uF328";
    public static readonly string CircleDown = "\uF01A";
    public static readonly string CircleLeft = "\uF190";
    public static readonly string CircleRight = "\uF18E";
    public static readonly string CircleUp = "\uF01B";
    public static readonly string Gem = "\uF3A5";
    public static readonly string MoneyBill1 = "\uF3D1";
    public static readonly string RectangleXmark = "\uF2D4";
    /// <summary>
    /// The chess piece entries use the literal Unicode chess symbols rather than private-use code
    /// points, so how they look follows whichever font is applied to the text.
    /// </summary>
    public static readonly string ChessBishop = "♝";
    public static readonly string ChessKing = "♚";
    public static readonly string ChessKnight = "♞";
    public static readonly string ChessPawn = "♟";
    public static readonly string ChessQueen = "♛";
    public static readonly string ChessRook = "♜";
    public static readonly string SquareFull = "⬛";
    public static readonly string CommentDots = "\uF27B";
    public static readonly string FaceSmileWink = "\uF4DA";
    public static readonly string FaceAngry = "\uF556";
    public static readonly string FaceDizzy = "\uF567";
    public static readonly string FaceFlushed = "\uF579";
    public static readonly string FaceFrownOpen = "\uF57A";
    public static readonly string FaceGrimace = "\uF57F";
    public static readonly string FaceGrin = "\uF580";
    public static readonly string FaceGrinWide = "\uF581";
    public static readonly string FaceGrinBeam = "\uF582";
    public static readonly string FaceGrinBeamSweat = "\uF583";
    public static readonly string FaceGrinHearts = "\uF584";
    public static readonly string FaceGrinSquint = "\uF585";
    public static readonly string FaceGrinSquintTears = "\uF586";
    public static readonly string FaceGrinStars = "\uF587";
    public static readonly string FaceGrinTears = "\uF588";
    public static readonly string FaceGrinTongue = "\uF589";
    public static readonly string FaceGrinTongueSquint = "\uF58A";
    public static readonly string FaceGrinTongueWink = "\uF58B";
    public static readonly string FaceGrinWink = "\uF58C";
    public static readonly string FaceKiss = "\uF596";
    public static readonly string FaceKissBeam = "\uF597";
    public static readonly string FaceKissWinkHeart = "\uF598";
    public static readonly string FaceLaugh = "\uF599";
    public static readonly string FaceLaughBeam = "\uF59A";
    public static readonly string FaceLaughSquint = "\uF59B";
    public static readonly string FaceLaughWink = "\uF59C";
    public static readonly string FaceMehBlank = "\uF5A4";
    public static readonly string FaceRollingEyes = "\uF5A5";
    public static readonly string FaceSadCry = "\uF5B3";
    public static readonly string FaceSadTear = "\uF5B4";
    public static readonly string FaceSmileBeam = "\uF5B8";
    public static readonly string StarHalfStroke = "\uF5C0";
    public static readonly string FaceSurprise = "\uF5C2";
    /// <summary>
    /// The class has no closing logic after the last field: any new icon is just another static
    /// readonly string, and its value must match a code point the font defines, or the text shows
    /// no icon.
    /// </summary>
    public static readonly string FaceTired = "\uF5C8";
}
