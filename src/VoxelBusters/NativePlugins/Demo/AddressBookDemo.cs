/*
 * An address book demo on NPDisabledFeatureDemo, holding only fields: contacts, their pictures, a
 * scroll view, column width, 150-unit rows and a 50-contact render cap.
 */
using UnityEngine;
using VoxelBusters.NativePlugins;
using VoxelBusters.Utility;

namespace VoxelBusters.NativePlugins.Demo
{
    public class AddressBookDemo : NPDisabledFeatureDemo
    {

    	#region Fields

    	private AddressBookContact[]	m_contactsInfo	= null;
		private Texture[]				m_contactPictures	= null;

		private GUIScrollView			m_contactsScrollView	= null;
		private float					m_eachColumnWidth		= 0.0f;
		private float					m_eachRowHeight			= 150f;
		private int						m_maxContactsToRender	= 50;

		#endregion
    }
}
