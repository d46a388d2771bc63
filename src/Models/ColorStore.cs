/*
 * Holds app-wide postcard settings in static state: the chosen colour, font family, message text,
 * message font size, signature position and angle, plus three auto-properties. Every value except
 * the colour is kept as text. Because the class is static, one copy is shared by all pages for the
 * life of the process. PhotoAutographDraw reads m_EnterMsg directly and parses m_SignPosition and
 * m_WordFontSize with Int32.Parse, so those two must hold integer text before that page draws.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Ink;
using System.Windows.Media;
using System.Windows.Media.Animation;
using Microsoft.Phone.Controls;
using System.Windows.Resources;

namespace PostCard2U
{
    public static class ColorStore
    {
        /// <summary>
        /// Backing fields for the m_ properties; each stays null until its setter runs, and
        /// g_SelectColor holds the default Color until assigned.
        /// </summary>
        static string g_SignPosition;
        static String g_EnterMsg;
        static string g_WordFontSize;
        static string g_SelectFontFamily;
        static string g_Angle;
        static Color g_SelectColor;
        public static string strPosition
        {
            get;
            set;
        }
        public static string strCanvasSize
        {
            get;
            set;
        }
        public static string strSignPosition
        {
            get;
            set;
        }
        //select color
        public static Color m_Color
        {
            set
            {
                g_SelectColor = value;
            }
            get
            {
                return g_SelectColor;
            }
        }
        //select font
        public static string m_SelectFontFamily
        {
            set
            {
                g_SelectFontFamily = value;
            }
            get
            {
                return g_SelectFontFamily;
            }
        }
        //Enter a message
        public static string m_EnterMsg
        {
            set
            {
                g_EnterMsg = value;
            }
            get
            {
                return g_EnterMsg;
            }
        }
        //Message font size
        public static string m_WordFontSize
        {
            set
            {
                    g_WordFontSize = value;

            }
            get
            {
                return g_WordFontSize;
            }
        }
        //Sign Photo Position
        public static string m_SignPosition
        {
           set
           {
               g_SignPosition = value;
              
           }
           get
           {
               return g_SignPosition;
           }
           
        }
        public static string m_Angle
        {
            set
            {
                g_Angle = value;
            }
            get
            {
                return g_Angle;
            }
        }
    }
}
