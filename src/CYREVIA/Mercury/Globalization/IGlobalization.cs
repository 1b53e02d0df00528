/*
 * Contract for applying translations from an event-args pre-render hook.
 */
using System;

namespace CYREVIA.Mercury.Globalization
{
    public interface IGlobalization
    {
        void PreRenderGlobalization(EventArgs e);
    }
}
