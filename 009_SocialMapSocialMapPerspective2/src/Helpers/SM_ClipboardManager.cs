/*
 * Keeps one clipboard buffer shared by the whole process in a static array. Each entry holds only
 * an element's guid and runtime type, not the element itself. sm_set replaces the buffer from a
 * list of elements. sm_get and sm_getObjekte turn the stored guids back into live objects through
 * the perspective's objects data, so elements deleted since copying are silently dropped. Only
 * entries whose type is exactly SM_Objekte are resolved on read.
 */
using DevComponents.AdvTree;
using CALDARIX.Controls.DotNetBar;
using CALDARIX.Functions;
using CALDARIX.Helpers;
using CALDARIX.Interfaces;
using SocialMap.Core.Controls.Window;
using SocialMap.Core.Models;
using SocialMap.SocialMapPerspective2.Controls.Maincontrols;
using SocialMap.SocialMapPerspective2.Controls.Maincontrols.Drafts;
using SocialMap.SocialMapPerspective2.Data;
using SocialMap.SocialMapPerspective2.Interfaces;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using System.Windows.Forms;

namespace SocialMap.SocialMapPerspective2.Helpers
{
    public class SM_ClipboardManager : IxSocialMapPerspective
    {
        public SM_ClipboardManager(SM_Window window)
        {
            this.sm_window = window;
        }
        public SM_SocialMapPerspective2 sm_socialmapPerspective { get; set; }
        public SM_SocialMapPerspectiveData sm_perspectiveData
        {
            get
            {
                if (sm_socialmapPerspective != null)
                    return sm_socialmapPerspective.sm_perspectiveData;
                else
                    return null;
            }
        }
        public SM_WorkArea sm_workArea
        {
            get
            {
                if (sm_socialmapPerspective != null)
                    return sm_socialmapPerspective.sm_workArea;
                else
                    return null;
            }
        }
        /// <summary>
        /// Static, so every manager instance sees the same content. It stays null until the first
        /// sm_set call with a non-empty list.
        /// </summary>
        public static SM_ClipboardData[] CLIPBOARD_BUFFER = null;
        private SM_ClipboardData[] sm_getContent()
        {
            return CLIPBOARD_BUFFER;
        }
        /// <summary>
        /// Filters the result of sm_get a second time, keeping only live SM_Objekte instances.
        /// </summary>
        public List<SM_Objekte> sm_getObjekte() 
        {
            List<SM_SocialMapElementDraft> elements = this.sm_get();
            List<SM_Objekte> objekts = new List<SM_Objekte>();
            if (elements != null)
                for (int i = 0; i < elements.Count; i++)
                    if (SM_SocialMapElementDraft.sm_isAlive(elements[i]) && elements[i] is SM_Objekte)
                        objekts.Add(elements[i] as SM_Objekte);

            return objekts;
        }
        /// <summary>
        /// Needs sm_socialmapPerspective to be set, because each guid is looked up in its objects
        /// data. Types are compared with ==, so an entry recorded with a subclass type is not
        /// resolved here.
        /// </summary>
        public List<SM_SocialMapElementDraft> sm_get() 
        {
            List<SM_SocialMapElementDraft> elements = new List<SM_SocialMapElementDraft>();
            SM_ClipboardData[] clipboardContent = this.sm_getContent();
            if (clipboardContent != null && clipboardContent.Length>0)
            {
                SM_Objekte objekt;
                for (int i = 0; i < clipboardContent.Length; i++)
                {
                    if (clipboardContent[i].sm_contentType == typeof(SM_Objekte))
                    {
                        objekt = sm_perspectiveData.sm_objektsData.sm_getAsObjekt(clipboardContent[i].sm_contentIdentifier);
                        if (SM_SocialMapElementDraft.sm_isAlive(objekt))
                            elements.Add(objekt);
                    }
                }
                objekt = null;
            }
            clipboardContent = null;
            return elements;
        }
        /// <summary>
        /// A dead element is ignored and leaves the buffer untouched, instead of clearing it.
        /// </summary>
        public void sm_set(SM_SocialMapElementDraft element) 
        {
            if (SM_SocialMapElementDraft.sm_isAlive(element))
            {
                List<SM_SocialMapElementDraft> list = new List<SM_SocialMapElementDraft>();
                list.Add(element);
                this.sm_set(list);
            }
        }
        /// <summary>
        /// A null or empty list leaves the buffer unchanged. Any other list replaces it completely,
        /// even if no element qualifies, in which case the buffer becomes an empty array. For
        /// example, take three elements: one dead, one SM_Objekte with sm_savingIgnoreState true,
        /// and one live IClipboardHandler. Only the third ends up in the buffer.
        /// </summary>
        public void sm_set(List<SM_SocialMapElementDraft> elements) 
        {
            if (elements == null)
                return;
            if (elements.Count == 0)
                return;
            
            SM_ClipboardData data;
            List<SM_ClipboardData> list = new List<SM_ClipboardData>(elements.Count);
            for (int i = 0; i < elements.Count; i++)
                if (SM_SocialMapElementDraft.sm_isAlive(elements[i]) && (elements[i]) is IClipboardHandler)
                    if (!(elements[i] is SM_Objekte) || (! (elements[i] as SM_Objekte).sm_savingIgnoreState))
                    {
                        data = new SM_ClipboardData();
                        data.sm_contentIdentifier = elements[i].sm_guid;
                        // GetType records the runtime type, which is what sm_get and sm_contains
                        // later compare against.
                        data.sm_contentType = (elements[i]).GetType();
                        list.Add(data);
                    }
            CLIPBOARD_BUFFER = list.ToArray();
        }
        /// <summary>
        /// Skips null entries and matches the type exactly; subclasses do not count.
        /// </summary>
        public bool sm_contains(Type type)
        {
            SM_ClipboardData[] clipboardContents = sm_getContent();
            if(clipboardContents !=null)
                for(int i=0;i< clipboardContents.Length;i++)
                    if (clipboardContents[i] != null && clipboardContents[i].sm_contentType == type)
                        return true;
            return false;
        }
        public SM_Window sm_window { get; set; }

        /// <summary>
        /// Needs sm_window and its data to be set.
        /// </summary>
        public CALDARIX.Helpers.Language sm_language { get { return this.sm_window.sm_data.sm_language; } }
    }
}
