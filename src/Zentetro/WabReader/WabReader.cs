/*
 * Wraps a native address-book library: it opens a session, counts and fetches entry identifiers,
 * and reads string properties for each entry. The kw handle struct is shared state: openWab fills
 * it, and every later call passes it by reference, so openWab must run first and closeWab last.
 * getWabMobileEntries returns SortedList values that the name and mobile getters take back as
 * object. Exceptions thrown during the native calls are rethrown as a plain Exception that names
 * the method.
 */
using System;
using System.Collections;
using System.Windows.Forms;
using System.Runtime.InteropServices;



namespace Zentetro.WabReader
{
public class WabReader
{

    /// <summary>
    /// Session handles written by kWabOpen and read by every other native call, so this one
    /// instance must persist across calls.
    /// </summary>
    modWabReader.tWab kw;

    public WabReader()
    {

    }

    public bool openWab()
    {
        try
        {
            return modWabReader.kWabOpen(ref kw);
        }
        catch (Exception ex)
        {
            throw new Exception("wabReader: openWab() ", ex);
        }

    }

    public bool closeWab()
    {
        try
        {
            modWabReader.kWabClose(ref kw);
            return true;
        }
        catch (Exception ex)
        {
            throw new Exception("wabReader: closeWab() ", ex);
        }
    }

    public int wabGetNumEntries()
    {
        try
        {
            return modWabReader.kWabGetNumEntries(ref kw);
        }
        catch (Exception ex)
        {
            throw new Exception("wabReader: wabGetNumEntries() ", ex);
        }
    }

    /// <summary>
    /// entryCount normally comes from wabGetNumEntries. The list is keyed 0..entryCnt-1 with
    /// SBinary values.
    /// </summary>
    public SortedList getWabMobileEntries(int entryCount)
    {
        SortedList wabContactsListMobile = new SortedList();

        // Passing wabEntries[0] by ref hands the native side the start of this array, which it
        // fills in place with up to nBuf entries.
        modWabReader.SBinary[] wabEntries = new modWabReader.SBinary[entryCount + 1];

        int entryCnt = 0;
        try
        {
            entryCnt = modWabReader.kWabGetEntries(ref kw, ref wabEntries[0], entryCount);
            int counter;
            // Only the count the native call returns is copied. For example, with entryCount 3 and
            // a return of 2, keys 0 and 1 are added.
            for (counter = 0; counter <= entryCnt - 1; counter++)
            {
                wabContactsListMobile.Add(counter, wabEntries[counter]);
            }
            return wabContactsListMobile;
        }
        catch (Exception ex)
        {
            throw new Exception("wabReader: kWabGetEntries() ", ex);
        }
    }

    public string getWabContactsName(object currContact)
    {
        modWabReader.SBinary sBinaryContact;

        int curProp = 0x3001001E;
        int propLen = 255;

        // This pre-sized NUL string is the writable buffer marshalled as VBByRefStr. Its length
        // is propLen, so the native side stays within the buffer.
        string nameStr = new string('\0', propLen);

        try
        {
            // A null contact becomes a default SBinary. Any object that is not an SBinary fails
            // the cast, and that error is rewrapped below.
            sBinaryContact = (modWabReader.SBinary)(currContact ?? new modWabReader.SBinary());
            if (modWabReader.kWabGetProp_String(ref kw, ref sBinaryContact, curProp, ref nameStr, propLen, false))
            {
                // Trimming NUL strips the unused tail of the pre-filled buffer after the native
                // string.
                return nameStr.Trim(new char());
            }
            return "NAME MISSING";
        }
        catch (Exception ex)
        {
            throw new Exception("wabReader: getWabContactsName() ", ex);
        }
    }

    public string getWabContactsMobile(object currContact)
    {
        modWabReader.SBinary sBinaryContact;

        int curProp = 0x3A1C001E;
        int propLen = 64;

        // The 64-char buffer caps the returned mobile value, passed to the native side as LnStr.
        string mobileStr = new string('\0', propLen);

        try
        {
            sBinaryContact = (modWabReader.SBinary)(currContact ?? new modWabReader.SBinary());
            if (modWabReader.kWabGetProp_String(ref kw, ref sBinaryContact, curProp, ref mobileStr, propLen, false))
            {
                return mobileStr.Trim(new char());
            }
            // Returned whenever the native call reports false, including when the property is
            // absent.
            return "No Mobile";
        }
        catch (Exception ex)
        {
            throw new Exception("wabReader: getWabContactsName() ", ex);
        }
    }
}
internal sealed class modWabReader
{

    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi)]
    public struct SBinary
    {
        public int cb;

        public int lpb;
    }

    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi)]
    public struct tWab
    {
        public int AddrBook;

        public int WabObject;

        public int InstWab;
    }

    [DllImport("kwab.dll", SetLastError = true, ExactSpelling = true, CharSet = CharSet.Ansi)]
    public static extern bool kWabOpen(ref tWab kw);

    [DllImport("kwab.dll", SetLastError = true, ExactSpelling = true, CharSet = CharSet.Ansi)]
    public static extern void kWabClose(ref tWab kw);

    [DllImport("kwab.dll", SetLastError = true, ExactSpelling = true, CharSet = CharSet.Ansi)]
    public static extern int kWabGetNumEntries(ref tWab kw);

    [DllImport("kwab.dll", SetLastError = true, ExactSpelling = true, CharSet = CharSet.Ansi)]
    public static extern int kWabGetEntries(ref tWab kw, ref SBinary FirstElementOfEntriesArray, int nBuf);

    /// <summary>
    /// VBByRefStr lets native code write into the caller's string. LnStr tells it the buffer
    /// length, and UseUnicode false selects ANSI text.
    /// </summary>
    [DllImport("kwab.dll", SetLastError = true, ExactSpelling = true, CharSet = CharSet.Ansi)]
    public static extern Boolean kWabGetProp_String(ref tWab kw, ref SBinary Entry, int PropTag, [MarshalAs(UnmanagedType.VBByRefStr)] ref String Str, int LnStr, Boolean UseUnicode);
}
}
