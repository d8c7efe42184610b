/*
 * Resolves a string key either to a page type or to a page instance.
 */
using System;
using System.Windows.Controls;

namespace Gate.Contracts.Services
{
    public interface IPageService
    {
        Type GetPageType(string key);

        Page GetPage(string key);
    }
}
