/*
 * Loads and saves AppConfig from appsettings.json in the application's base directory, binding
 * through Microsoft configuration on read and writing indented JSON back.
 */
using Gate.Models;
using Microsoft.Extensions.Configuration;
using System;
using System.IO;
using System.Text.Json;

namespace Gate.Helpers
{
    public static class ConfigrationHelper
    {
        public static AppConfig Read()
        {
            // The file is not optional, so a missing appsettings.json throws on Build.
            return new ConfigurationBuilder()
                     .SetBasePath(AppDomain.CurrentDomain.BaseDirectory)
                     .AddJsonFile(path: "appsettings.json", optional: false, reloadOnChange: true)
                     .Build()
                .Get<AppConfig>();
        }

        public static void Write(AppConfig config)
        {
            var json = JsonSerializer.Serialize(config, new JsonSerializerOptions() { WriteIndented = true });
            // Overwrites the whole file with the serialized object, so only what AppConfig holds
            // survives a save.
            File.WriteAllText(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "appsettings.json"), json);
        }
    }
}
