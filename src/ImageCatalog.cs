/// <summary>
/// Hands out groups of eight embedded resource images as arrays, each group built on first request
/// and then kept for the rest of the process. Every group lives in its own System.Lazy field, whose
/// factory reads eight Properties.Resources getters in a fixed order, so an image's index in the
/// array depends only on where it is listed. The public properties return these cached arrays. Six
/// of them read AppSettings.Instance.UsesDarkTheme on every call and choose between two groups, so
/// that setting must be readable before they are used. All callers share the same array instance,
/// so writing into one changes what every later reader sees.
/// </summary>
internal static class ImageCatalog {
		/// <summary>
		/// A Lazy built from just a factory uses the thread-safe ExecutionAndPublication mode. If
		/// several threads read ImageSet01 at once, the eight resource getters still run only once
		/// and every thread gets the same array. If a getter throws, Lazy caches that exception and
		/// rethrows it on every later read rather than retrying.
		/// </summary>
		private static readonly System.Lazy<System.Drawing.Image[]> set01 = new System.Lazy<System.Drawing.Image[]>(() => new System.Drawing.Image[] { (global::cylelin.ui.Properties.Resources.ResourceBitmap1452), (global::cylelin.ui.Properties.Resources.ResourceBitmap1462), (global::cylelin.ui.Properties.Resources.ResourceBitmap1472), (global::cylelin.ui.Properties.Resources.ResourceBitmap1482), (global::cylelin.ui.Properties.Resources.ResourceBitmap1492), (global::cylelin.ui.Properties.Resources.ResourceBitmap1502), (global::cylelin.ui.Properties.Resources.ResourceBitmap1512), (global::cylelin.ui.Properties.Resources.ResourceBitmap1522) });
		/// <summary>
		/// Has the same layout as set01: eight slots, filled 0 to 7 in the order listed. Nothing is
		/// read from the resources until ImageSet02 is first accessed.
		/// </summary>
		private static readonly System.Lazy<System.Drawing.Image[]> set02 = new System.Lazy<System.Drawing.Image[]>(() => new System.Drawing.Image[] { (global::cylelin.ui.Properties.Resources.xb), (global::cylelin.ui.Properties.Resources.xc), (global::cylelin.ui.Properties.Resources.xd), (global::cylelin.ui.Properties.Resources.xe), (global::cylelin.ui.Properties.Resources.xf), (global::cylelin.ui.Properties.Resources.xg), (global::cylelin.ui.Properties.Resources.xh), (global::cylelin.ui.Properties.Resources.xi) });
		/// <summary>
		/// The list is not in the numeric order of the resource names. Slots 0–4 hold the five
		/// higher-numbered names (0763 through 0803) and slots 5–7 hold the three lower ones (0733
		/// through 0753). Callers index by slot, so reordering these entries changes which image
		/// each index returns.
		/// </summary>
		private static readonly System.Lazy<System.Drawing.Image[]> set03 = new System.Lazy<System.Drawing.Image[]>(() => new System.Drawing.Image[] { (global::cylelin.ui.Properties.Resources.Image0763), (global::cylelin.ui.Properties.Resources.Image0773), (global::cylelin.ui.Properties.Resources.Image0783), (global::cylelin.ui.Properties.Resources.Image0793), (global::cylelin.ui.Properties.Resources.Image0803), (global::cylelin.ui.Properties.Resources.Image0733), (global::cylelin.ui.Properties.Resources.Image0743), (global::cylelin.ui.Properties.Resources.Image0753) });
		/// <summary>
		/// Listed in straight name order, so slot 0 is Image1053 and slot 7 is Image1123. The array
		/// is built only when ImageSet04 is first read.
		/// </summary>
		private static readonly System.Lazy<System.Drawing.Image[]> set04 = new System.Lazy<System.Drawing.Image[]>(() => new System.Drawing.Image[] { (global::cylelin.ui.Properties.Resources.Image1053), (global::cylelin.ui.Properties.Resources.Image1063), (global::cylelin.ui.Properties.Resources.Image1073), (global::cylelin.ui.Properties.Resources.Image1083), (global::cylelin.ui.Properties.Resources.Image1093), (global::cylelin.ui.Properties.Resources.Image1103), (global::cylelin.ui.Properties.Resources.Image1113), (global::cylelin.ui.Properties.Resources.Image1123) });
		/// <summary>
		/// Has eight entries in ascending name order, read once and cached behind ImageSet05.
		/// </summary>
		private static readonly System.Lazy<System.Drawing.Image[]> set05 = new System.Lazy<System.Drawing.Image[]>(() => new System.Drawing.Image[] { (global::cylelin.ui.Properties.Resources.ResourceBitmap910), (global::cylelin.ui.Properties.Resources.ResourceBitmap1010), (global::cylelin.ui.Properties.Resources.ResourceBitmap1110), (global::cylelin.ui.Properties.Resources.ResourceBitmap1210), (global::cylelin.ui.Properties.Resources.ResourceBitmap1310), (global::cylelin.ui.Properties.Resources.ResourceBitmap1410), (global::cylelin.ui.Properties.Resources.ResourceBitmap1510), (global::cylelin.ui.Properties.Resources.ResourceBitmap1610) });
		/// <summary>
		/// Mixes two resource name families: slots 0–4 and 7 come from ResourceBitmap members, and
		/// slots 5–6 from Image members. The array is still eight long, so code that indexes it
		/// like the other groups keeps working.
		/// </summary>
		private static readonly System.Lazy<System.Drawing.Image[]> set06 = new System.Lazy<System.Drawing.Image[]>(() => new System.Drawing.Image[] { (global::cylelin.ui.Properties.Resources.ResourceBitmap210), (global::cylelin.ui.Properties.Resources.ResourceBitmap310), (global::cylelin.ui.Properties.Resources.ResourceBitmap410), (global::cylelin.ui.Properties.Resources.ResourceBitmap510), (global::cylelin.ui.Properties.Resources.ResourceBitmap610), (global::cylelin.ui.Properties.Resources.Image1933), (global::cylelin.ui.Properties.Resources.Image1943), (global::cylelin.ui.Properties.Resources.ResourceBitmap195) });
		/// <summary>
		/// Has eight entries in ascending name order, served unchanged by ImageSet07.
		/// </summary>
		private static readonly System.Lazy<System.Drawing.Image[]> set07 = new System.Lazy<System.Drawing.Image[]>(() => new System.Drawing.Image[] { (global::cylelin.ui.Properties.Resources.Image1533), (global::cylelin.ui.Properties.Resources.Image1543), (global::cylelin.ui.Properties.Resources.Image1553), (global::cylelin.ui.Properties.Resources.Image1563), (global::cylelin.ui.Properties.Resources.Image1573), (global::cylelin.ui.Properties.Resources.Image1583), (global::cylelin.ui.Properties.Resources.Image1593), (global::cylelin.ui.Properties.Resources.Image1603) });
		/// <summary>
		/// Uses the same rotation as set03: slots 0–4 are Image1483 through Image1523, and slots
		/// 5–7 wrap back to Image1453 through Image1473.
		/// </summary>
		private static readonly System.Lazy<System.Drawing.Image[]> set08 = new System.Lazy<System.Drawing.Image[]>(() => new System.Drawing.Image[] { (global::cylelin.ui.Properties.Resources.Image1483), (global::cylelin.ui.Properties.Resources.Image1493), (global::cylelin.ui.Properties.Resources.Image1503), (global::cylelin.ui.Properties.Resources.Image1513), (global::cylelin.ui.Properties.Resources.Image1523), (global::cylelin.ui.Properties.Resources.Image1453), (global::cylelin.ui.Properties.Resources.Image1463), (global::cylelin.ui.Properties.Resources.Image1473) });
		/// <summary>
		/// Is the group ImageSet09 returns while UsesDarkTheme is false. It has no property of its
		/// own.
		/// </summary>
		private static readonly System.Lazy<System.Drawing.Image[]> set09 = new System.Lazy<System.Drawing.Image[]>(() => new System.Drawing.Image[] { (global::cylelin.ui.Properties.Resources.Image0893), (global::cylelin.ui.Properties.Resources.Image0903), (global::cylelin.ui.Properties.Resources.Image0913), (global::cylelin.ui.Properties.Resources.Image0923), (global::cylelin.ui.Properties.Resources.Image0933), (global::cylelin.ui.Properties.Resources.Image0943), (global::cylelin.ui.Properties.Resources.Image0953), (global::cylelin.ui.Properties.Resources.Image0963) });
		/// <summary>
		/// Is reached only through ImageSet09 when UsesDarkTheme is true. It has the same
		/// eight-slot length as set09, so an index valid under one theme is valid under the other.
		/// </summary>
		private static readonly System.Lazy<System.Drawing.Image[]> set10 = new System.Lazy<System.Drawing.Image[]>(() => new System.Drawing.Image[] { (global::cylelin.ui.Properties.Resources.Image0973), (global::cylelin.ui.Properties.Resources.Image0983), (global::cylelin.ui.Properties.Resources.Image0993), (global::cylelin.ui.Properties.Resources.Image1003), (global::cylelin.ui.Properties.Resources.Image1013), (global::cylelin.ui.Properties.Resources.Image1023), (global::cylelin.ui.Properties.Resources.Image1033), (global::cylelin.ui.Properties.Resources.Image1043) });
		/// <summary>
		/// Uses a rotated order: names 0843 to 0883 fill slots 0–4, and 0813 to 0833 fill slots
		/// 5–7. It is returned as is by ImageSet11.
		/// </summary>
		private static readonly System.Lazy<System.Drawing.Image[]> set11 = new System.Lazy<System.Drawing.Image[]>(() => new System.Drawing.Image[] { (global::cylelin.ui.Properties.Resources.Image0843), (global::cylelin.ui.Properties.Resources.Image0853), (global::cylelin.ui.Properties.Resources.Image0863), (global::cylelin.ui.Properties.Resources.Image0873), (global::cylelin.ui.Properties.Resources.Image0883), (global::cylelin.ui.Properties.Resources.Image0813), (global::cylelin.ui.Properties.Resources.Image0823), (global::cylelin.ui.Properties.Resources.Image0833) });
		/// <summary>
		/// Is the group ImageSet12 returns while UsesDarkTheme is false. Its entries are in
		/// ascending name order.
		/// </summary>
		private static readonly System.Lazy<System.Drawing.Image[]> set12 = new System.Lazy<System.Drawing.Image[]>(() => new System.Drawing.Image[] { (global::cylelin.ui.Properties.Resources.ResourceBitmap652), (global::cylelin.ui.Properties.Resources.ResourceBitmap662), (global::cylelin.ui.Properties.Resources.ResourceBitmap672), (global::cylelin.ui.Properties.Resources.ResourceBitmap682), (global::cylelin.ui.Properties.Resources.ResourceBitmap692), (global::cylelin.ui.Properties.Resources.ResourceBitmap702), (global::cylelin.ui.Properties.Resources.ResourceBitmap712), (global::cylelin.ui.Properties.Resources.ResourceBitmap722) });
		/// <summary>
		/// Is the dark-theme partner of set12, chosen by ImageSet12 when UsesDarkTheme is true. Its
		/// eight slots match set12 one to one by position.
		/// </summary>
		private static readonly System.Lazy<System.Drawing.Image[]> set13 = new System.Lazy<System.Drawing.Image[]>(() => new System.Drawing.Image[] { (global::cylelin.ui.Properties.Resources.ResourceBitmap732), (global::cylelin.ui.Properties.Resources.ResourceBitmap742), (global::cylelin.ui.Properties.Resources.ResourceBitmap752), (global::cylelin.ui.Properties.Resources.ResourceBitmap762), (global::cylelin.ui.Properties.Resources.ResourceBitmap772), (global::cylelin.ui.Properties.Resources.ResourceBitmap782), (global::cylelin.ui.Properties.Resources.ResourceBitmap792), (global::cylelin.ui.Properties.Resources.ResourceBitmap802) });
		/// <summary>
		/// Is the group ImageSet14 returns while UsesDarkTheme is false. Its slots rotate the same
		/// way as set15's (five higher names first, then three lower), so the pair stays aligned by
		/// index.
		/// </summary>
		private static readonly System.Lazy<System.Drawing.Image[]> set14 = new System.Lazy<System.Drawing.Image[]>(() => new System.Drawing.Image[] { (global::cylelin.ui.Properties.Resources.ResourceBitmap522), (global::cylelin.ui.Properties.Resources.ResourceBitmap532), (global::cylelin.ui.Properties.Resources.ResourceBitmap542), (global::cylelin.ui.Properties.Resources.ResourceBitmap552), (global::cylelin.ui.Properties.Resources.ResourceBitmap562), (global::cylelin.ui.Properties.Resources.ResourceBitmap492), (global::cylelin.ui.Properties.Resources.ResourceBitmap502), (global::cylelin.ui.Properties.Resources.ResourceBitmap512) });
		/// <summary>
		/// Is the group ImageSet14 returns while UsesDarkTheme is true. It follows set14's rotated
		/// slot layout: 602 to 642 first, then 572 to 592.
		/// </summary>
		private static readonly System.Lazy<System.Drawing.Image[]> set15 = new System.Lazy<System.Drawing.Image[]>(() => new System.Drawing.Image[] { (global::cylelin.ui.Properties.Resources.ResourceBitmap602), (global::cylelin.ui.Properties.Resources.ResourceBitmap612), (global::cylelin.ui.Properties.Resources.ResourceBitmap622), (global::cylelin.ui.Properties.Resources.ResourceBitmap632), (global::cylelin.ui.Properties.Resources.ResourceBitmap642), (global::cylelin.ui.Properties.Resources.ResourceBitmap572), (global::cylelin.ui.Properties.Resources.ResourceBitmap582), (global::cylelin.ui.Properties.Resources.ResourceBitmap592) });
		/// <summary>
		/// Is the group ImageSet16 returns while UsesDarkTheme is false. Slots 0–4 run from
		/// ResourceBitmap842 to 882, then wrap to 812 to 832.
		/// </summary>
		private static readonly System.Lazy<System.Drawing.Image[]> set16 = new System.Lazy<System.Drawing.Image[]>(() => new System.Drawing.Image[] { (global::cylelin.ui.Properties.Resources.ResourceBitmap842), (global::cylelin.ui.Properties.Resources.ResourceBitmap852), (global::cylelin.ui.Properties.Resources.ResourceBitmap862), (global::cylelin.ui.Properties.Resources.ResourceBitmap872), (global::cylelin.ui.Properties.Resources.ResourceBitmap882), (global::cylelin.ui.Properties.Resources.ResourceBitmap812), (global::cylelin.ui.Properties.Resources.ResourceBitmap822), (global::cylelin.ui.Properties.Resources.ResourceBitmap832) });
		/// <summary>
		/// Is the group ImageSet16 returns while UsesDarkTheme is true. Like set16, slots 0–4 hold
		/// the higher names and slots 5–7 the lower ones.
		/// </summary>
		private static readonly System.Lazy<System.Drawing.Image[]> set17 = new System.Lazy<System.Drawing.Image[]>(() => new System.Drawing.Image[] { (global::cylelin.ui.Properties.Resources.ResourceBitmap922), (global::cylelin.ui.Properties.Resources.ResourceBitmap932), (global::cylelin.ui.Properties.Resources.ResourceBitmap942), (global::cylelin.ui.Properties.Resources.ResourceBitmap952), (global::cylelin.ui.Properties.Resources.ResourceBitmap962), (global::cylelin.ui.Properties.Resources.ResourceBitmap892), (global::cylelin.ui.Properties.Resources.ResourceBitmap902), (global::cylelin.ui.Properties.Resources.ResourceBitmap912) });
		/// <summary>
		/// Has eight entries in ascending name order, served unchanged by ImageSet18.
		/// </summary>
		private static readonly System.Lazy<System.Drawing.Image[]> set18 = new System.Lazy<System.Drawing.Image[]>(() => new System.Drawing.Image[] { (global::cylelin.ui.Properties.Resources.ResourceBitmap412), (global::cylelin.ui.Properties.Resources.ResourceBitmap422), (global::cylelin.ui.Properties.Resources.ResourceBitmap432), (global::cylelin.ui.Properties.Resources.ResourceBitmap442), (global::cylelin.ui.Properties.Resources.ResourceBitmap452), (global::cylelin.ui.Properties.Resources.ResourceBitmap462), (global::cylelin.ui.Properties.Resources.ResourceBitmap472), (global::cylelin.ui.Properties.Resources.ResourceBitmap482) });
		/// <summary>
		/// Is rotated like the other wrapped groups: ResourceBitmap362 to 402 fill slots 0–4, and
		/// 332 to 352 fill slots 5–7.
		/// </summary>
		private static readonly System.Lazy<System.Drawing.Image[]> set19 = new System.Lazy<System.Drawing.Image[]>(() => new System.Drawing.Image[] { (global::cylelin.ui.Properties.Resources.ResourceBitmap362), (global::cylelin.ui.Properties.Resources.ResourceBitmap372), (global::cylelin.ui.Properties.Resources.ResourceBitmap382), (global::cylelin.ui.Properties.Resources.ResourceBitmap392), (global::cylelin.ui.Properties.Resources.ResourceBitmap402), (global::cylelin.ui.Properties.Resources.ResourceBitmap332), (global::cylelin.ui.Properties.Resources.ResourceBitmap342), (global::cylelin.ui.Properties.Resources.ResourceBitmap352) });
		/// <summary>
		/// Is the group ImageSet20 returns while UsesDarkTheme is false. It holds Picture040
		/// through Picture047 in order.
		/// </summary>
		private static readonly System.Lazy<System.Drawing.Image[]> set20 = new System.Lazy<System.Drawing.Image[]>(() => new System.Drawing.Image[] { (global::cylelin.ui.Properties.Resources.Picture040), (global::cylelin.ui.Properties.Resources.Picture041), (global::cylelin.ui.Properties.Resources.Picture042), (global::cylelin.ui.Properties.Resources.Picture043), (global::cylelin.ui.Properties.Resources.Picture044), (global::cylelin.ui.Properties.Resources.Picture045), (global::cylelin.ui.Properties.Resources.Picture046), (global::cylelin.ui.Properties.Resources.Picture047) });
		/// <summary>
		/// Is the group ImageSet20 returns while UsesDarkTheme is true. It continues the picture
		/// numbering from set20 and keeps the same eight-slot length.
		/// </summary>
		private static readonly System.Lazy<System.Drawing.Image[]> set21 = new System.Lazy<System.Drawing.Image[]>(() => new System.Drawing.Image[] { (global::cylelin.ui.Properties.Resources.Picture048), (global::cylelin.ui.Properties.Resources.Picture049), (global::cylelin.ui.Properties.Resources.Picture050), (global::cylelin.ui.Properties.Resources.Picture051), (global::cylelin.ui.Properties.Resources.Picture052), (global::cylelin.ui.Properties.Resources.Picture053), (global::cylelin.ui.Properties.Resources.Picture054), (global::cylelin.ui.Properties.Resources.Picture055) });
		/// <summary>
		/// Is the group ImageSet22 returns while UsesDarkTheme is false. Picture027 to 031 come
		/// first, then Picture024 to 026 fill slots 5–7.
		/// </summary>
		private static readonly System.Lazy<System.Drawing.Image[]> set22 = new System.Lazy<System.Drawing.Image[]>(() => new System.Drawing.Image[] { (global::cylelin.ui.Properties.Resources.Picture027), (global::cylelin.ui.Properties.Resources.Picture028), (global::cylelin.ui.Properties.Resources.Picture029), (global::cylelin.ui.Properties.Resources.Picture030), (global::cylelin.ui.Properties.Resources.Picture031), (global::cylelin.ui.Properties.Resources.Picture024), (global::cylelin.ui.Properties.Resources.Picture025), (global::cylelin.ui.Properties.Resources.Picture026) });
		/// <summary>
		/// Is the group ImageSet22 returns while UsesDarkTheme is true. It matches set22's
		/// rotation: Picture035 to 039 first, then 032 to 034.
		/// </summary>
		private static readonly System.Lazy<System.Drawing.Image[]> set23 = new System.Lazy<System.Drawing.Image[]>(() => new System.Drawing.Image[] { (global::cylelin.ui.Properties.Resources.Picture035), (global::cylelin.ui.Properties.Resources.Picture036), (global::cylelin.ui.Properties.Resources.Picture037), (global::cylelin.ui.Properties.Resources.Picture038), (global::cylelin.ui.Properties.Resources.Picture039), (global::cylelin.ui.Properties.Resources.Picture032), (global::cylelin.ui.Properties.Resources.Picture033), (global::cylelin.ui.Properties.Resources.Picture034) });
		/// <summary>
		/// Has eight entries in ascending name order, served by ImageSet24.
		/// </summary>
		private static readonly System.Lazy<System.Drawing.Image[]> set24 = new System.Lazy<System.Drawing.Image[]>(() => new System.Drawing.Image[] { (global::cylelin.ui.Properties.Resources.Image1693), (global::cylelin.ui.Properties.Resources.Image1703), (global::cylelin.ui.Properties.Resources.Image1713), (global::cylelin.ui.Properties.Resources.Image1723), (global::cylelin.ui.Properties.Resources.Image1733), (global::cylelin.ui.Properties.Resources.Image1743), (global::cylelin.ui.Properties.Resources.Image1753), (global::cylelin.ui.Properties.Resources.Image1763) });
		/// <summary>
		/// Is rotated: Image1643 to 1683 occupy slots 0–4, and Image1613 to 1633 occupy slots 5–7.
		/// </summary>
		private static readonly System.Lazy<System.Drawing.Image[]> set25 = new System.Lazy<System.Drawing.Image[]>(() => new System.Drawing.Image[] { (global::cylelin.ui.Properties.Resources.Image1643), (global::cylelin.ui.Properties.Resources.Image1653), (global::cylelin.ui.Properties.Resources.Image1663), (global::cylelin.ui.Properties.Resources.Image1673), (global::cylelin.ui.Properties.Resources.Image1683), (global::cylelin.ui.Properties.Resources.Image1613), (global::cylelin.ui.Properties.Resources.Image1623), (global::cylelin.ui.Properties.Resources.Image1633) });
		/// <summary>
		/// Has eight entries in ascending name order, served by ImageSet26.
		/// </summary>
		private static readonly System.Lazy<System.Drawing.Image[]> set26 = new System.Lazy<System.Drawing.Image[]>(() => new System.Drawing.Image[] { (global::cylelin.ui.Properties.Resources.Image1853), (global::cylelin.ui.Properties.Resources.Image1863), (global::cylelin.ui.Properties.Resources.Image1873), (global::cylelin.ui.Properties.Resources.Image1883), (global::cylelin.ui.Properties.Resources.Image1893), (global::cylelin.ui.Properties.Resources.Image1903), (global::cylelin.ui.Properties.Resources.Image1913), (global::cylelin.ui.Properties.Resources.Image1923) });
		/// <summary>
		/// Is rotated: Image1803 to 1843 fill slots 0–4, and Image1773 to 1793 fill slots 5–7.
		/// </summary>
		private static readonly System.Lazy<System.Drawing.Image[]> set27 = new System.Lazy<System.Drawing.Image[]>(() => new System.Drawing.Image[] { (global::cylelin.ui.Properties.Resources.Image1803), (global::cylelin.ui.Properties.Resources.Image1813), (global::cylelin.ui.Properties.Resources.Image1823), (global::cylelin.ui.Properties.Resources.Image1833), (global::cylelin.ui.Properties.Resources.Image1843), (global::cylelin.ui.Properties.Resources.Image1773), (global::cylelin.ui.Properties.Resources.Image1783), (global::cylelin.ui.Properties.Resources.Image1793) });
		/// <summary>
		/// Has eight entries in ascending name order, served by ImageSet28.
		/// </summary>
		private static readonly System.Lazy<System.Drawing.Image[]> set28 = new System.Lazy<System.Drawing.Image[]>(() => new System.Drawing.Image[] { (global::cylelin.ui.Properties.Resources.ResourceBitmap252), (global::cylelin.ui.Properties.Resources.ResourceBitmap262), (global::cylelin.ui.Properties.Resources.ResourceBitmap272), (global::cylelin.ui.Properties.Resources.ResourceBitmap282), (global::cylelin.ui.Properties.Resources.ResourceBitmap292), (global::cylelin.ui.Properties.Resources.ResourceBitmap302), (global::cylelin.ui.Properties.Resources.ResourceBitmap312), (global::cylelin.ui.Properties.Resources.ResourceBitmap322) });
		/// <summary>
		/// Mixes name families the same way as set06: five ResourceBitmap2x2 entries, then
		/// ResourceBitmap1710, 1810 and 196 in slots 5–7.
		/// </summary>
		private static readonly System.Lazy<System.Drawing.Image[]> set29 = new System.Lazy<System.Drawing.Image[]>(() => new System.Drawing.Image[] { (global::cylelin.ui.Properties.Resources.ResourceBitmap202), (global::cylelin.ui.Properties.Resources.ResourceBitmap212), (global::cylelin.ui.Properties.Resources.ResourceBitmap222), (global::cylelin.ui.Properties.Resources.ResourceBitmap232), (global::cylelin.ui.Properties.Resources.ResourceBitmap242), (global::cylelin.ui.Properties.Resources.ResourceBitmap1710), (global::cylelin.ui.Properties.Resources.ResourceBitmap1810), (global::cylelin.ui.Properties.Resources.ResourceBitmap196) });
		/// <summary>
		/// Has eight entries in ascending name order, read once and cached behind ImageSet30.
		/// </summary>
		private static readonly System.Lazy<System.Drawing.Image[]> set30 = new System.Lazy<System.Drawing.Image[]>(() => new System.Drawing.Image[] { (global::cylelin.ui.Properties.Resources.ResourceBitmap1532), (global::cylelin.ui.Properties.Resources.ResourceBitmap1542), (global::cylelin.ui.Properties.Resources.ResourceBitmap1552), (global::cylelin.ui.Properties.Resources.ResourceBitmap1562), (global::cylelin.ui.Properties.Resources.ResourceBitmap1572), (global::cylelin.ui.Properties.Resources.ResourceBitmap1582), (global::cylelin.ui.Properties.Resources.ResourceBitmap1592), (global::cylelin.ui.Properties.Resources.ResourceBitmap1602) });
		
		/// <summary>
		/// The first read pays for loading eight resources. Every later read returns the same array
		/// reference with no further resource access.
		/// </summary>
		public static System.Drawing.Image[] ImageSet01 { get {
			return set01.Value;
		} }
		
		/// <summary>
		/// Returns the cached set02 array, building it on the first call.
		/// </summary>
		public static System.Drawing.Image[] ImageSet02 { get {
			return set02.Value;
		} }
		
		/// <summary>
		/// Returns set03 in its rotated slot order. Callers that index it by position rely on that
		/// order.
		/// </summary>
		public static System.Drawing.Image[] ImageSet03 { get {
			return set03.Value;
		} }
		
		/// <summary>
		/// Returns the cached set04 array.
		/// </summary>
		public static System.Drawing.Image[] ImageSet04 { get {
			return set04.Value;
		} }
		
		/// <summary>
		/// Returns the cached set05 array.
		/// </summary>
		public static System.Drawing.Image[] ImageSet05 { get {
			return set05.Value;
		} }
		
		/// <summary>
		/// Returns set06, whose slots mix two resource name families.
		/// </summary>
		public static System.Drawing.Image[] ImageSet06 { get {
			return set06.Value;
		} }
		
		/// <summary>
		/// Returns the cached set07 array.
		/// </summary>
		public static System.Drawing.Image[] ImageSet07 { get {
			return set07.Value;
		} }
		
		/// <summary>
		/// Returns set08 in its rotated slot order.
		/// </summary>
		public static System.Drawing.Image[] ImageSet08 { get {
			return set08.Value;
		} }
		
		/// <summary>
		/// Reads the theme flag on every call rather than once, so a changed setting takes effect
		/// on the next read. For example, with UsesDarkTheme false this returns set09; after it
		/// becomes true, the next call returns set10 and builds it if needed. From then on both
		/// groups stay cached, and arrays already handed out still hold the images they had.
		/// </summary>
		public static System.Drawing.Image[] ImageSet09 { get {
			return (global::AppSettings.Instance.UsesDarkTheme ? set10 : set09).Value;
		} }
		
		/// <summary>
		/// Returns set11 whatever the theme, because no dark partner is selected here.
		/// </summary>
		public static System.Drawing.Image[] ImageSet11 { get {
			return set11.Value;
		} }
		
		/// <summary>
		/// Picks set13 when UsesDarkTheme is true and set12 otherwise. Each is built only the first
		/// time its branch is taken.
		/// </summary>
		public static System.Drawing.Image[] ImageSet12 { get {
			return (global::AppSettings.Instance.UsesDarkTheme ? set13 : set12).Value;
		} }
		
		/// <summary>
		/// Picks set15 under the dark theme and set14 otherwise. The two are laid out with matching
		/// rotation, so an index means the same slot in either theme.
		/// </summary>
		public static System.Drawing.Image[] ImageSet14 { get {
			return (global::AppSettings.Instance.UsesDarkTheme ? set15 : set14).Value;
		} }
		
		/// <summary>
		/// Picks set17 when UsesDarkTheme is true and set16 otherwise, re-reading the flag on every
		/// call.
		/// </summary>
		public static System.Drawing.Image[] ImageSet16 { get {
			return (global::AppSettings.Instance.UsesDarkTheme ? set17 : set16).Value;
		} }
		
		/// <summary>
		/// Returns set18 whatever the theme.
		/// </summary>
		public static System.Drawing.Image[] ImageSet18 { get {
			return set18.Value;
		} }
		
		/// <summary>
		/// Returns set19 in its rotated slot order, whatever the theme.
		/// </summary>
		public static System.Drawing.Image[] ImageSet19 { get {
			return set19.Value;
		} }
		
		/// <summary>
		/// Picks set21 under the dark theme and set20 otherwise. Both hold eight pictures, so
		/// callers can index either without checking the theme.
		/// </summary>
		public static System.Drawing.Image[] ImageSet20 { get {
			return (global::AppSettings.Instance.UsesDarkTheme ? set21 : set20).Value;
		} }
		
		/// <summary>
		/// Picks set23 when UsesDarkTheme is true and set22 otherwise. Both use the same rotated
		/// layout.
		/// </summary>
		public static System.Drawing.Image[] ImageSet22 { get {
			return (global::AppSettings.Instance.UsesDarkTheme ? set23 : set22).Value;
		} }
		
		/// <summary>
		/// Returns the cached set24 array.
		/// </summary>
		public static System.Drawing.Image[] ImageSet24 { get {
			return set24.Value;
		} }
		
		/// <summary>
		/// Returns set25 in its rotated slot order.
		/// </summary>
		public static System.Drawing.Image[] ImageSet25 { get {
			return set25.Value;
		} }
		
		/// <summary>
		/// Returns the cached set26 array.
		/// </summary>
		public static System.Drawing.Image[] ImageSet26 { get {
			return set26.Value;
		} }
		
		/// <summary>
		/// Returns set27 in its rotated slot order.
		/// </summary>
		public static System.Drawing.Image[] ImageSet27 { get {
			return set27.Value;
		} }
		
		/// <summary>
		/// Returns the cached set28 array.
		/// </summary>
		public static System.Drawing.Image[] ImageSet28 { get {
			return set28.Value;
		} }
		
		/// <summary>
		/// Returns set29, whose last three slots come from a different resource name family than
		/// its first five.
		/// </summary>
		public static System.Drawing.Image[] ImageSet29 { get {
			return set29.Value;
		} }
		
		/// <summary>
		/// Returns the cached set30 array. Like every group here, it is shared by all callers and
		/// never rebuilt.
		/// </summary>
		public static System.Drawing.Image[] ImageSet30 { get {
			return set30.Value;
		} }
	}
