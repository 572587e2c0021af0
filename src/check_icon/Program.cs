/*
 * Prints the pixel sizes of the images stored in an .ico file, taken from the first argument or a
 * fixed default path. Main loads the file as an Icon, prints its default size, then passes it to
 * IconUtil.Split. Split uses reflection on Icon's non-public fields to read each stored entry's
 * width and height, and builds one Icon per entry. Main prints and then disposes each returned
 * icon.
 */
using System;
using System.Drawing;
using System.IO;

class Program
{
    static void Main(string[] args)
    {
        string iconPath = args.Length > 0 ? args[0] : @"C:\Users\sampleuser\Downloads\llamabin-clean\logo.ico";
        
        // Checking first gives a missing file its own message instead of the generic one from the
        // catch below.
        if (!File.Exists(iconPath))
        {
            Console.WriteLine("Error: File " + iconPath + " does not exist.");
            return;
        }
        
        try
        {
            using (Icon icon = new Icon(iconPath))
            {
                Console.WriteLine("Default icon size: " + icon.Width + "x" + icon.Height + " pixels");
                
                // Get all sizes
                Icon[] allIcons = IconUtil.Split(icon);
                Console.WriteLine("Number of images in icon: " + allIcons.Length);
                
                foreach (Icon iconSize in allIcons)
                {
                    Console.WriteLine("  Size: " + iconSize.Width + "x" + iconSize.Height + " pixels");
                    iconSize.Dispose();
                }
            }
        }
        catch (Exception ex)
        {
            Console.WriteLine("Error: " + ex.Message);
        }
    }
}

// Utility to list all icon sizes
public static class IconUtil
{
    /// <summary>
    /// Returns one Icon per entry, each built from the input icon at that entry's width and height.
    /// Any failure yields a one-element array holding the input icon itself.
    /// </summary>
    public static Icon[] Split(Icon icon)
    {
        try
        {
            var iconDataField = typeof(Icon).GetField("iconDir", 
                System.Reflection.BindingFlags.NonPublic | 
                System.Reflection.BindingFlags.Instance);
            
            // If the non-public field is absent, the reflection path cannot proceed, so the input
            // icon is returned alone.
            if (iconDataField == null)
                return new Icon[] { icon };

            object iconData = iconDataField.GetValue(icon);
            var entriesField = iconData.GetType().GetField("idEntries",
                System.Reflection.BindingFlags.NonPublic |
                System.Reflection.BindingFlags.Instance);
            
            if (entriesField == null)
                return new Icon[] { icon };

            Array entries = (Array)entriesField.GetValue(iconData);
            Icon[] icons = new Icon[entries.Length];
            
            for (int i = 0; i < entries.Length; i++)
            {
                var entry = entries.GetValue(i);
                var widthField = entry.GetType().GetField("width",
                    System.Reflection.BindingFlags.NonPublic |
                    System.Reflection.BindingFlags.Instance);
                var heightField = entry.GetType().GetField("height",
                    System.Reflection.BindingFlags.NonPublic |
                    System.Reflection.BindingFlags.Instance);
                
                // The fields are unboxed as byte, so a field of another type throws and lands in
                // the catch.
                icons[i] = new Icon(icon, (byte)widthField.GetValue(entry), (byte)heightField.GetValue(entry));
            }
            
            return icons;
        }
        catch
        {
            return new Icon[] { icon };
        }
    }
}
