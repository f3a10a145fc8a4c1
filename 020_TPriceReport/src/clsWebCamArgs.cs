/*
 * Event arguments that carry one image and its frame number to the handlers. Both properties are
 * plain get/set with no checks, so the image can be null and the count starts at 0.
 */
using System;
using System.Drawing;

namespace TPriceReport
{
    class clsWebCamArgs : EventArgs
    {
        private Image m_Image;
        private ulong m_FrameNumber;

        public clsWebCamArgs() : base() { }

        /// <summary>
        /// Set/Get Image with Event
        /// </summary>
        public Image WebCamImage
        {
            get
            {
                return m_Image;
            }

            set
            {
                m_Image = value;
            }
        }
        /// <summary>
        /// Set/Get Number of Frames
        /// </summary>
        public ulong FrameNumber
        {
            get
            {
                return m_FrameNumber;
            }

            set
            {
                m_FrameNumber = value;
            }
        }
    }
}
