// Replacement for the Parse client SDK, which NuGet does not serve: the calls GameManager makes,
// as real REST requests to a Parse Server.
using System.Text.Json;

namespace Parse {
	public static class ParseClient {
		internal static HttpClient http;

		// The part that ParseInitializeBehaviour plays in a Unity scene.
		public static void Initialize(string applicationId, string server) {
			http = new HttpClient { BaseAddress = new Uri(server) };
			http.DefaultRequestHeaders.Add("X-Parse-Application-Id", applicationId);
		}
	}

	public class ParseObject {
		private JsonElement data;

		internal ParseObject(JsonElement data) {
			this.data = data;
		}

		public static ParseQuery<ParseObject> GetQuery(string className) {
			return new ParseQuery<ParseObject>(className);
		}

		public T Get<T>(string key) {
			return data.GetProperty(key).Deserialize<T>();
		}
	}

	public class ParseQuery<T> where T : ParseObject {
		private string className;

		internal ParseQuery(string className) {
			this.className = className;
		}

		// Faults when the server has no such object or can't be reached.
		public async Task<T> GetAsync(string objectId) {
			HttpResponseMessage response = await ParseClient.http.GetAsync("classes/" + className + "/" + objectId);
			response.EnsureSuccessStatusCode();
			return (T)new ParseObject(JsonDocument.Parse(await response.Content.ReadAsStringAsync()).RootElement);
		}
	}
}
