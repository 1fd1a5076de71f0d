/*
 * Acts as the terminal ASP.NET Core middleware for the WebDAV server. Invoke first lifts the
 * body-size limit for PUT, challenges any unauthenticated request other than OPTIONS, and then
 * routes by method and path. GET /Manifest returns the manifest file's text, and POST
 * /CreateNewSafe reads a safe name from the query string and creates that safe from a JSON body.
 * Every other request is checked against the known safes by its first path segment and then handed
 * to the shared DavEngineCore. The next delegate is never stored or called, so no later middleware
 * runs.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using ITHit.Server;
using ITHit.WebDAV.Server;
using ZensaNor.Configuration;
using Microsoft.AspNetCore.Http;
using Microsoft.Extensions.Options;
using WelviZa.Data;
using Microsoft.AspNetCore.Http.Features;
using Microsoft.AspNetCore.Authentication;
using System.IO;
using ITHit.WebDAV.Server.Paging;
using System.Text.Json;
using System.Net.Http;

namespace ZensaNor
{
    /// <summary>
    /// Middleware that challenges unauthenticated requests, serves the manifest,
    /// creates new safes and passes all other requests for known safes to the WebDAV engine.
    /// </summary>
    public class DavEngineMiddleware
    {
        private readonly DavEngineCore engine;
        public DavEngineMiddleware(RequestDelegate next, DavEngineCore engineCore)
        {
            engine = engineCore;
        }

        public async Task Invoke(HttpContext context, ContextCoreAsync<IHierarchyItemAsync> davContext, IOptions<DavContextConfig> config, ITHit.Server.ILogger logger)
        {
            if (context.Request.Method == "PUT")
            {
                //Kestrel disallow uploading if the file size exceeds 30M by default. Turn off the defalut max request body size limit
                IHttpMaxRequestBodySizeFeature controlFeature = context.Features.Get<IHttpMaxRequestBodySizeFeature>();
                // Setting the limit to null removes the server's cap for this request only, so
                // large uploads can reach the engine; it has to happen before anything reads the
                // body.
                controlFeature.MaxRequestBodySize = null;
            }

            // Challenge requests without Authorization header.
            if (!context.User.Identity.IsAuthenticated && context.Request.Method != "OPTIONS")
            {
                // Because of the if/else, the challenge is the only thing done for such a request:
                // no routing, safe check or engine call follows.
                await context.ChallengeAsync();
            }

            else
            {
                // Send back the manifest on GET /Manifest
                if (context.Request.Method == "GET")
                {
                    if (context.Request.Path.StartsWithSegments("/Manifest"))
                    {
                        await respondWithManifest(context);
                        return;
                    }
                }

                // Create a new safe on POST /CreateNewSafe
                if (context.Request.Method == "POST")
                {
                    if (context.Request.Path.StartsWithSegments("/CreateNewSafe"))
                    {
                        try
                        {
                           await createNewSafe(context, davContext);
                        }
                        catch (DavException de)
                        {
                            // A DavException from safe creation, such as the empty-body case,
                            // becomes the response status and description instead of propagating.
                            // The return below keeps the request from reaching the engine whether
                            // creation succeeded or failed.
                            davContext.Response.StatusCode = de.Code.Code;
                            davContext.Response.StatusDescription = de.Code.Description;
                        }
                       return;
                    }  
                }

                string path = (string)context.Request.Path;

                // The first non-empty segment names the safe, so "/Alpha/docs/a.txt" gives
                // "Alpha". An unknown safe gets 400 and never reaches the engine. A bare "/" has
                // no segments and goes straight to the engine.
                string[] paths = path.Split("/", StringSplitOptions.RemoveEmptyEntries);

                if (paths.Length > 0)
                {
                    string safeName = paths[0];
                   
                    PDMSafe safe = PDMServerContext.Singleton.getSafe(safeName);
                    if (safe == null)
                    {
                       davContext.Response.StatusCode = StatusCodes.Status400BadRequest; return;
                    }
                }

                await engine.RunAsync(davContext);
                
            }
        }

        private async Task<string> getJsonStringFromRequest(ContextCoreAsync<IHierarchyItemAsync> davContext)
        {

            string stringBuilder = null;
            var request = davContext.Request;
            var stream = request.InputStream;
            // A content length of zero or less yields null, which createNewSafe turns into a 400.
            // The reader detects a byte order mark and uses the length as its buffer size.
            int count = (int)request.ContentLength;
            if (count > 0)
            {
                using (var reader = new StreamReader(stream, request.ContentEncoding, true, count))
                {
                    string result = await reader.ReadToEndAsync();
                    stringBuilder = result;


                }
            }



            return stringBuilder;
        }

        private async Task createNewSafe(HttpContext context, ContextCoreAsync<IHierarchyItemAsync> davContext)
        {
            string query = context.Request.QueryString.HasValue ? context.Request.QueryString.Value : null;
            if (!string.IsNullOrWhiteSpace(query))
            {
                // Each '&'-separated part containing "safeName=" is split on '=', and its second
                // piece is passed through DecodeUrlPart, so "?safeName=Alpha" gives "Alpha". A
                // query without such a part does nothing and leaves the default response in place.
                string[] backward = query.Split('&', StringSplitOptions.RemoveEmptyEntries);

                foreach (string s in backward)
                {
                    if (s.Contains("safeName="))
                    {
                        string[] values = s.Split('=', StringSplitOptions.RemoveEmptyEntries);
                        string safeName = values[1];
                        safeName = EncodeUtil.DecodeUrlPart(safeName);

                        string jsonString = await getJsonStringFromRequest(davContext);
                        if (jsonString == null)
                        {
                            throw new DavException("Request body is empty.", DavStatus.BAD_REQUEST);
                        }

                        // System.Text.Json reads a KeyValuePair from an object with Key and Value
                        // members, for example {"Key":true,"Value":"..."}. Key chooses whether the
                        // template safe is used, and Value is passed on as the new safe's JSON
                        // data.
                        var res = JsonSerializer.Deserialize<KeyValuePair<bool, string>>(jsonString);
                        var useTemplateSafe = res.Key;
                        var jsonData = res.Value;
                        PDMServerContext.Singleton.createSafe(safeName, useTemplateSafe, jsonData);
                    }
                }
            }


            
        }

        private async Task respondWithManifest(HttpContext context)
        {
            // The manifest is read from disk again on every request and written unchanged as the
            // response body.
            string matchingContent = File.ReadAllText(PDMServerContext.Singleton.ManifestFilePath);
            if(matchingContent == null) matchingContent = "";

            await context.Response.WriteAsync(matchingContent);

        }
    }
}
