using System;
using System.Collections;
using System.Windows.Forms;
using System.Runtime.InteropServices;



namespace Zentetro.WabReader
{
public class WabReader
{

    /// <summary>
    /// Holds the handles filled in by kWabOpen. Every later call passes it by ref, so openWab must
    /// succeed before any other method is used.
    /// </summary>
    modWabReader.tWab kw;

    public WabReader()
    {

    }

    public bool openWab()
    {
        bool openWabRtn = false;
        try
        {
            openWabRtn = modWabReader.kWabOpen(ref kw);
            return openWabRtn;
        }
        catch (Exception ex)
        {
            throw new Exception("wabReader: openWab() ", ex);
        }

    }

    public bool closeWab()
    {

        bool closeWabRtn = false;
        try
        {
            modWabReader.kWabClose(ref kw);
            closeWabRtn = true;
        }
        catch (Exception ex)
        {
            throw new Exception("wabReader: closeWab() ", ex);
        }
        return closeWabRtn;
    }

    public int wabGetNumEntries()
    {

        int cnt = 0;
        try
        {
            cnt = modWabReader.kWabGetNumEntries(ref kw);
            return cnt; ;
        }
        catch (Exception ex)
        {
            throw new Exception("wabReader: wabGetNumEntries() ", ex);
        }
    }

    public SortedList getWabMobileEntries(int entryCount)
    {
        SortedList wabContactsListMobile = new SortedList();

        // The native call writes consecutive SBinary records starting at the element passed by
        // ref. The array therefore has to be allocated before the call and hold at least
        // entryCount elements.
        modWabReader.SBinary[] wabEntries = new modWabReader.SBinary[entryCount + 1];
        modWabReader.SBinary wabEntryItem;

        int entryCnt = 0;
        try
        {
            // Only the count returned here is copied out, so unused trailing elements are ignored.
            entryCnt = modWabReader.kWabGetEntries(ref kw, ref wabEntries[0], entryCount);
            int counter;
            for (counter = 0; counter <= entryCnt - 1; counter++)
            {
                wabEntryItem = wabEntries[counter];
                // Keys are the indices 0 to entryCnt - 1, so the SortedList keeps the order in
                // which the native call returned the entries.
                wabContactsListMobile.Add(counter, wabEntryItem);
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
        // must stay in step with propLen so the native side stays within the buffer.
        string nameStr = new string('\0', 255);
        string nameStrTrim = "";

        try
        {
            // A null contact becomes a zeroed SBinary. A non-SBinary object fails the cast and is
            // rethrown wrapped.
            sBinaryContact = (modWabReader.SBinary)(currContact ?? new modWabReader.SBinary());
            if (modWabReader.kWabGetProp_String(ref kw, ref sBinaryContact, curProp, ref nameStr, propLen, false))
            {
                // Strips the NUL padding left in the buffer after the copied text.
                nameStrTrim = nameStr.Trim(new char());
                return nameStrTrim;
            }
            // Returned whenever the property read reports failure, so callers always get a
            // non-empty string.
            nameStrTrim = "NAME MISSING";
            return nameStrTrim;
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

        string mobileStr = new string('\0', 64);
        string mobileStrTrim = "";

        try
        {
            sBinaryContact = (modWabReader.SBinary)(currContact ?? new modWabReader.SBinary());
            if (modWabReader.kWabGetProp_String(ref kw, ref sBinaryContact, curProp, ref mobileStr, propLen, false))
            {
                mobileStrTrim = mobileStr.Trim(new char());
                return mobileStrTrim;
            }
            mobileStrTrim = "No Mobile";
            return mobileStrTrim;
        }
        catch (Exception ex)
        {
            throw new Exception("wabReader: getWabContactsName() ", ex);
        }
    }
}
internal sealed class modWabReader
{

    /// <summary>
    /// Field order and 32-bit int widths must match the native structures, because they are passed
    /// by reference.
    /// </summary>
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

    [DllImport("kwab.dll", SetLastError = true, ExactSpelling = true, CharSet = CharSet.Ansi)]
    public static extern Boolean kWabGetProp_String(ref tWab kw, ref SBinary Entry, int PropTag, [MarshalAs(UnmanagedType.VBByRefStr)] ref String Str, int LnStr, Boolean UseUnicode);
}
}
