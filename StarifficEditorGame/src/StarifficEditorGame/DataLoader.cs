/*
 * Abstracts opening named resources as Java input streams for loading.
 */
using System;
using java.io;

namespace StarifficEditorGame
{
    public interface DataLoader
    {
        InputStream getResourceAsStream(String name);
    }
}
