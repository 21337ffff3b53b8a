using System;
using System.IO;
using System.Text;
using System.Linq;
using System.Collections.Generic;

/// <summary>
/// Keeps a list of T mirrored in a file in the settings folder, one item per line; subclasses
/// supply the string mapping.
/// </summary>
public abstract class FileBackedList <T> {
    //Event fired when the list is edited.
    public EventHandler Changed;

    //List of elements in the file
    private List <T> m_textlist;

    //File synchronization
    private readonly FileSystemWatcher m_listwatcher;
    /// <summary>
    /// Guards both the in-memory list and file writes; Monitor locks are reentrant, so SYNC_LIST
    /// can lock again inside Add and Remove.
    /// </summary>
    private readonly object m_lockclass = new object();

    //File paths
    private readonly string m_filename;
    public  readonly string FilePath;
    private readonly string TEMP_PATH;

    //Constructor.
    public FileBackedList( string filename ) {
        //note filename
        this.m_filename = filename;

        //Build the file paths inside the settings folder.
        this.FilePath  = Path.Combine( ((SettingsFile)AppSettings.Instance).FolderPath, this.m_filename );
        // Items are written here first, then copied over FilePath.
        this.TEMP_PATH = this.FilePath + ResourceStrings.GetString( 169460 );

        //Make sure the file exists.
        if( !File.Exists( this.FilePath ) )
            File.Create( this.FilePath ).Close();

        //Create a watcher for the list file.
        this.m_listwatcher = new FileSystemWatcher( ((SettingsFile)AppSettings.Instance).FolderPath, this.m_filename ) {
            // Only last-write changes trigger a reload.
            NotifyFilter        = NotifyFilters.LastWrite,
            EnableRaisingEvents = true
        };

        //Subscribe that watcher to the cloaked callback.
        this.m_listwatcher.Changed += this.ON_LIST_FILE_CHANGED;

        //Read off the first set of elements.
        this.Reload();
    }

    //Retrieve an array of the items in the list.
    public T[] GetItems() {
        // Returns a copy, so callers can't change the list outside the lock.
        lock( this.m_lockclass )
            return this.m_textlist.ToArray( );
    }

    //Check if list contains the given item.
    public bool Contains( T item ) {
        lock ( this.m_lockclass )
            return this.m_textlist.Contains( item ); }

    //Check if the list holds any item.
    public bool HasItems() {
        lock ( this.m_lockclass )
            return this.m_textlist.Any( ); }

    //Add the given T to the list if it isn't already a member.
    //Sync our member list with the file on disk afterwards.
    public void Add( T item ) {
        // Adding an existing item neither writes the file nor raises Changed.
        lock( this.m_lockclass ){
            //Don't modify the list if it already contains this item.
            if( this.m_textlist.Contains( item ) )
                return;

            //Add the item, sync the list with disk.
            this.m_textlist.Add( item );
            this.SYNC_LIST( this.m_textlist.ToArray( ) );
        }
    }

    //SPECIALIZING METHOD - Remove given item, resync the list files.
    public void Remove( T item ) {
        //List integrity check.
        lock( this.m_lockclass ){
            //Check that the list even contains this item.
            if( !this.m_textlist.Contains( item ) )
                return;

            //Remove the item, save to files.
            this.m_textlist.Remove( item );
            this.SYNC_LIST( this.m_textlist.ToArray( ) );
        }
    }

    //SPECIALIZING METHOD - load list elements from file.
    public void Reload( ) {
        lock ( this.m_lockclass ){
            // Built apart from m_textlist so a failed read leaves the current list untouched.
            List <T> newlist = new List <T>( );

            try {
                // FileShare.ReadWrite allows reading while another handle has the file open for
                // writing.
                using( FileStream a = LongPathFile.OpenRead( this.FilePath, FileShare.ReadWrite ) )
                using( StreamReader b = new StreamReader( a, Encoding.UTF8 ) ) {
                    //Read list elements until we reach the end.
                    string tabString;
                    // Every line becomes one item, blank lines included; an empty file gives an
                    // empty list.
                    while( ( tabString = b.ReadLine( ) ) != null )
                        newlist.Add( this.String2T( tabString ) );
                }
            }

            //Fail out if we can't access the file, for whatever reason.
            catch( IOException e ) {
                // On failure no event fires and the old list stays.
                Logger.LogWarning( ResourceStrings.GetString( 169242 ) + FilePath + ResourceStrings.GetString( 169254 ) + e.Message );
                return;
            }
            catch( UnauthorizedAccessException e ) {
                Logger.LogWarning( ResourceStrings.GetString( 169242 ) + FilePath + ResourceStrings.GetString( 169254 ) + e.Message );
                return;
            }

            //If our old in-memory list is null, or if new != old, invoke the updated event.
            if( m_textlist == null || !m_textlist.SequenceEqual( newlist ) ) {
                // Changed fires only when the items or their order differ.
                this.m_textlist = newlist;
                this.LIST_CHANGED_INVOKE( );
            }
        }
    }

    //Reload the list whenever the watched file changes.
    private void ON_LIST_FILE_CHANGED( object sender, FileSystemEventArgs e ) {
        // Runs on a watcher thread, so it takes the same lock as callers.
        this.Reload( );
    }

    //SPECIALIZING METHOD - Save the given list to the file.
    private void SYNC_LIST(T[] list) {
        //Make a duplicate-free, self-disjoint list.
        T[] distinctList = list.GroupBy ( key => key ).Select ( group => group.First ( ) ).ToArray ( );

        //Sync list operations, per-thread.
        lock(this.m_lockclass){
            //Save to temp file.
            System.IO.File.WriteAllLines ( this.TEMP_PATH, distinctList.Select ( ( a ) => T2String ( a ) ) );

            //Save to real file.
            System.IO.File.Copy ( this.TEMP_PATH, this.FilePath, true );

            //Negate old file watcher.
            this.m_listwatcher.EnableRaisingEvents = false;

            //Restart old file watcher.
            this.m_listwatcher.EnableRaisingEvents = true;
        }

        //Invoke event now that the individual operations are finished.
        this.LIST_CHANGED_INVOKE();
    }

    //Convenience sugar - Invoke Changed, if it exists.
    private void LIST_CHANGED_INVOKE() {
        // Changed is a public field, so it may be null.
        if ( this.Changed == null )
            return;

        // The sender is a new object, not this list.
        this.Changed.Invoke ( new object ( ), EventArgs.Empty );
    }

    //ABSTRACT METHODS:
    //2 Specialized mappings between some returnable type T1 and a string, n->n.
    //These don't have to be one-to-one mapping.
    protected abstract string T2String( T item );
    protected abstract T String2T( string s );
}
